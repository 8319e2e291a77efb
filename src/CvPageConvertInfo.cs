/*
 * Exchange rule: convertNeedItemNum items with id convertNeedItemId make one conversion.
 */
using UnityEngine;

public class CvPageConvertInfo
{
    public int id;
    public int convertNeedItemId;
    public int convertNeedItemNum;
}
