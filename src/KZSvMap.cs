/// <summary>
/// Keeps the ten stage records of one map and creates each on first request through GetStage, where
/// any index outside 0 to 9 maps to stage 0. It sums the difficulty grades of every created stage
/// into _totalGradeCount.
/// </summary>
[System.Serializable]
public class KZSvMap
{
	public const int STAGE_COUNT = 10;
	
	//스테이지 리스트
	KZSvStage[] _stageList = new KZSvStage[STAGE_COUNT];

    public int _totalGradeCount
    {
        get
        {
            int getGrade = 0;
            for (int i = 0; i < _stageList.Length; i++)
            {
                if (_stageList[i] != null)
                {
                    getGrade += _stageList[i].Grade;
                }
            }

            return getGrade;
        }
    }

	//스테이지 정보
	public KZSvStage GetStage(int stage)
	{
		int getStage = stage;
		if (stage < 0 || stage >= _stageList.Length)
		{
			getStage = 0;
		}

		if (_stageList[getStage] == null)
		{
			_stageList[getStage] = new KZSvStage();
		}

		return _stageList[getStage];
	}
}
