/*
 * Holds one stage's normal, hard and hell grades as KZEncrypt strings that read as 0 until set.
 * From them it derives a total grade, a cleared flag and two progress steps from 0 to 3.
 */
using System;

[Serializable]
public class KZSvStage 
{
    //스테이지 레벨 갯수 (normal , hard , hell)
    public const int STAGE_LEVEL_COUNT = 3;

    string _normalGrade = string.Empty;//노말 데이터
    string _hardGrade = string.Empty;//하드 데이터
    string _hellGrade = string.Empty;//헬 데이터

    public int Grade
    {
        get
        {
            return Grade_NORMAL + Grade_HARD + Grade_HELL;
        }
    }

    public int Grade_NORMAL
    {
        get
        {
            if (string.IsNullOrEmpty(_normalGrade))
            {
                _normalGrade = KZEncrypt.SetStr("0");
            }

            return KZEncrypt.GetInt(_normalGrade);
        }
        set
        {
            _normalGrade = KZEncrypt.SetStr(value.ToString());
        }
    }

    public int Grade_HARD
    {
        get
        {
            if (string.IsNullOrEmpty(_hardGrade))
            {
                _hardGrade = KZEncrypt.SetStr("0");
            }

            return KZEncrypt.GetInt(_hardGrade);
        }
        set
        {
            _hardGrade = KZEncrypt.SetStr(value.ToString());
        }
    }

    public int Grade_HELL
    {
        get
        {
            if (string.IsNullOrEmpty(_hellGrade))
            {
                _hellGrade = KZEncrypt.SetStr("0");
            }

            return KZEncrypt.GetInt(_hellGrade);
        }
        set
        {
            _hellGrade = KZEncrypt.SetStr(value.ToString());
        }
    }
    
    /// <summary>
    /// 스테이지 레벨
    /// </summary>
    public  int LevelStep
    {
        // Checked in order: hell 1 gives 3, hard 1 with hell 0 gives 2, normal above 2 with hard 0
        // gives 1, and anything else gives 0. For example, normal 3 gives 1 but normal 2 gives 0,
        // and any hell value other than 1 falls through.
        get
        {
            if (Grade_HELL == 1)
            {
                return STAGE_LEVEL_COUNT;
            }
            else if (Grade_HARD == 1 && Grade_HELL == 0)
            {
                return 2;
            }
            else if (Grade_NORMAL > 2 && Grade_HARD == 0)
            {
                return 1;
            }
            return 0;
        }
    }

    public int StageStep
    {
        get
        {
            // Same ladder as LevelStep, except that any normal grade above 0 already gives 1, so
            // normal 1 gives 1 here but 0 there.
            if (Grade_HELL == 1)
            {
                return STAGE_LEVEL_COUNT;
            }
            else if (Grade_HARD == 1 && Grade_HELL == 0)
            {
                return 2;
            }
            else if (Grade_NORMAL > 0 && Grade_HARD == 0)
            {
                return 1;
            }
            return 0;
        }
    }

    /// <summary>
    /// 해당 스테이지 클리어 여부 체크
    /// </summary>
    public bool Clear
    {
        get
        {
            // Cleared when the three grades sum above 0.
            return Grade > 0;
        }

    }
}
