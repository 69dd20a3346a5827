/// <summary>
/// One weighted entry of a block's spawn table, as built by ZGBlockManager.Add.
/// </summary>
[System.Serializable]
public class ZGBlockTypeData
{
	public int _percent;
	public BLOCK_OBJECT _blockType;
}
