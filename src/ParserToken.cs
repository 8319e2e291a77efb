/// <summary>
/// Internal parser symbols, covering both lexer tokens and grammar rules, numbered 65536 to 65554.
/// Every value exceeds 65535, the largest char value, so a token can never equal a character code.
/// </summary>
internal enum ParserToken {
    // Parser tokens
    None          = 65536,

    // Lexer tokens
    Number        = 65537,
    True          = 65538,
    False         = 65539,
    Null          = 65540,
    CharSeq       = 65541,
    Char          = 65542,
    Text          = 65543,
    Object        = 65544,
    ObjectPrime   = 65545,
    Pair          = 65546,
    PairRest      = 65547,
    Array         = 65548,
    ArrayPrime    = 65549,
    Value         = 65550,
    ValueRest     = 65551,
    String        = 65552,

    // End of input
    End = 65553,

    // The empty rule
    Epsilon = 65554
}
