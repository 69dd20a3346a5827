/// <summary>
/// Keeps a 28-day attendance sheet, which NewAttend1 must build before the other members are used.
/// SetAttend1 marks a 1-based day, and marking day 28 rebuilds the sheet with rotation r % 3 + 1,
/// so rotation 3 wraps to 1.
/// </summary>
[System.Serializable]
public class KZPlayerData_Player
{
    public const int AttendDays = 28;

    public KZSvUserAttend1[] AttendList;

    public int AttendRotation
    {
        get { return AttendList[0].Rotation; }
    }

    public void NewAttend1(int rotation)
    {
        AttendList = new KZSvUserAttend1[AttendDays];

        for (int i = 0; i < AttendList.Length; i++)
        {
            AttendList[i] = new KZSvUserAttend1();
            AttendList[i].Rotation = rotation;
            AttendList[i].Day = i + 1;
        }
    }

    //the last day starts the next rotation
    public void SetAttend1(int day)
    {
        AttendList[day - 1].isAttend = true;

        if (day == AttendList.Length)
            NewAttend1(AttendRotation % 3 + 1);
    }
}
