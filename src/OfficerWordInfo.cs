/*
 * Holds a step number, a contents string and a word list; the list starts empty, so it is never
 * null on a new instance.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

public class OfficerWordInfo
 {

    public int step;
    public string contents;
    public List<string> WordList = new List<string>();
}
