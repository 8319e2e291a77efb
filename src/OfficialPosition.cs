/// <summary>
/// Crew, rank and record positions share one value space.
/// </summary>
public enum OfficialPosition : byte
{
    //船员职位
    Captain = 1,
    Sailor = 2,

    //军衔职位
    CaptainRank =3,

    //履历 职位
    CaptainRecord = 4
}
