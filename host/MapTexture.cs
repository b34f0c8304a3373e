using UnityEngine;

/// <summary>
/// The world map and the cloud map, drawn in code in the colours MapManager reads as heights.
/// The island: a valley of mud, grass, woods and rocks (x 98..127, y 114..128) under a range of
/// mountains, peaks and snow to the north, a lake in its south-west corner, shore water around it
/// and deep sea past that. The valley's places stand on a lattice five tiles apart (x 100..125,
/// y 116, 121, 126), so that MapManager, which drops chests on land away from every other place,
/// can only drop them on the three beach tiles east of the valley.
/// </summary>
public static class MapTexture
{
	public const int Size = 256;
	public static readonly int[] Start = { 126, 124 };
	public static readonly int[][] Beaches = { new[] { 128, 116 }, new[] { 128, 121 }, new[] { 128, 126 } };

	public static readonly Color DeepWater = new Color(0, 0, 0.6f, 1.0f);
	public static readonly Color ShallowWater = new Color(0, 0.6f, 1.0f, 1.0f);
	public static readonly Color Mud = new Color(0.6f, 0.4f, 0, 1.0f);
	public static readonly Color Grass = new Color(0.2f, 0.8f, 0, 1.0f);
	public static readonly Color Woods = new Color(0f, 0.4f, 0, 1.0f);
	public static readonly Color Rocks = new Color(0.5686275f, 0.5686275f, 0.5686275f, 1.0f);
	public static readonly Color Mountains = new Color(0.7137255f, 0.7137255f, 0.7137255f, 1.0f);
	public static readonly Color Peaks = new Color(0.85490197f, 0.85490197f, 0.85490197f, 1.0f);
	public static readonly Color Snow = new Color(1.0f, 1.0f, 1.0f, 1.0f);

	public static Texture2D Map()
	{
		Texture2D t = new Texture2D(Size, Size);
		for (int x = 0; x < Size; x++)
		{
			for (int y = 0; y < Size; y++) t.SetPixel(x, y, At(x, y));
		}
		t.Apply();
		return t;
	}

	static Color At(int x, int y)
	{
		foreach (int[] b in Beaches)
		{
			if (x == b[0] && y == b[1]) return Mud;
		}
		if (x < 92 || x > 133 || y < 108 || y > 142) return DeepWater;
		if (x >= 98 && x <= 127 && y >= 129 && y <= 138)
		{
			int d = y <= 134 ? y - 129 : 138 - y;
			return d < 2 ? Mountains : d < 4 ? Peaks : Snow;
		}
		if (x < 98 || x > 127 || y < 114 || y > 128) return ShallowWater;
		if (x <= 102 && y <= 118) return x > 98 && x < 102 && y > 114 && y < 118 ? DeepWater : ShallowWater;
		if (x == 126 && y == 125 || y == 127 && (x == 109 || x == 111)) return Rocks;
		if (y == 114 || x == 98) return Mud;
		if (x >= 104 && x <= 110 && y >= 114 && y <= 115 || x >= 114 && x <= 119 && y == 128) return Woods;
		return Grass;
	}

	/// <summary>White where there is cloud, black where there is none.</summary>
	public static Texture2D Clouds()
	{
		Texture2D t = new Texture2D(64, 64);
		for (int x = 0; x < t.width; x++)
		{
			for (int y = 0; y < t.height; y++)
			{
				int cx = x % 16 - 8, cy = y % 16 - 8;
				bool cloud = cx * cx + cy * cy < ((x / 16 + y / 16) % 3 + 2) * 6;
				t.SetPixel(x, y, cloud ? Color.white : Color.black);
			}
		}
		t.Apply();
		return t;
	}
}
