/// <summary>
/// Grades run from S = 5 down to D = 1, so S compares greater than D, unlike
/// CaptainLearnQualityType.
/// </summary>
public enum CaptainQualityType
{
    S = 5,
    A = 4,
    B = 3,
    C = 2,
    D = 1,
}
