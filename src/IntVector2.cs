/// <summary>
/// 整数のグリッド座標。JSONから読むので引数なしのコンストラクタが必要
/// </summary>
[System.Serializable]
public class IntVector2
{
	public int x;
	public int y;

	public IntVector2()
	{
	}

	public IntVector2(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public void Set(IntVector2 vec)
	{
		x = vec.x;
		y = vec.y;
	}

	public override bool Equals(object obj)
	{
		IntVector2 vec = obj as IntVector2;
		// Values compare by x and y; null or an object of another type is never equal.
		return vec != null && x == vec.x && y == vec.y;
	}

	public override int GetHashCode()
	{
		// Equal coordinates give equal hashes, e.g. (1, 2) hashes to 397 ^ 2 = 399.
		return (x * 397) ^ y;
	}

	public override string ToString()
	{
		return "(" + x + ", " + y + ")";
	}
}
