/*
 * Round-trips a small map configuration through Writer.WriteToBytes and Reader.ReadFromBytes, raw
 * and gzipped, and checks that values, nested objects and null fields come back as written, and
 * that a bad array length at the start of the data makes the reader throw SerializationException.
 */
using System;
using DataModel;
using Xunit;

public class MapDataTests
{
	static Opt_GameObject At(float x, float z, float turn)
	{
		// A placement at (x, 0.5, z), turned `turn` degrees about the vertical axis.
		return new Opt_GameObject { Position = new Opt_Vector3 { X = x, Y = 0.5f, Z = z }, Rotation = new Opt_Vector3 { Y = turn } };
	}

	static Opt_ScenceConfigs Sample()
	{
		// One config with one stone-bridge road carrying two coins, a turned piece and a chest;
		// MuQiaoRoads, the magnet position and ShiTai_T1 are left null for the checks below.
		var road = new Opt_Straight { StraightLength = 95, Usage = 2, Coins = new[] { At(0, 10, 0), At(0, 12, 0) }, ShiQiao_Normals = new[] { At(0, 47.5f, 90) }, Item_BaoXiangPosition = At(1, 30, 0) };
		var config = new Opt_ScenceConfig { EnableShiQiao = true, EnableMuQiao = true, ShiQiaoRoads = new[] { road }, ShiQiao_T1 = new Opt_Straight { StraightLength = 20 } };
		return new Opt_ScenceConfigs { Configs = new[] { config } };
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void WrittenMapDataReadsBackEqual_RawAndGzip(bool gzip)
	{
		byte[] bytes = Writer.WriteToBytes(Sample(), gzip);
		// Gzip output starts with the magic bytes 1f 8b, and the raw output must not.
		Assert.Equal(gzip, bytes[0] == 0x1f && bytes[1] == 0x8b);

		var back = (Opt_ScenceConfigs)Reader.ReadFromBytes(new Opt_ScenceConfigs(), bytes);

		Opt_ScenceConfig c = Assert.Single(back.Configs);
		Assert.True(c.EnableShiQiao && c.EnableMuQiao && !c.EnableShiTai);
		Opt_Straight road = Assert.Single(c.ShiQiaoRoads);
		Assert.Equal(2, road.Usage);
		Assert.Equal(new[] { 10f, 12f }, Array.ConvertAll(road.Coins, g => g.Position.Z));
		Assert.Equal(90f, road.ShiQiao_Normals[0].Rotation.Y);
		Assert.Equal(30f, road.Item_BaoXiangPosition.Position.Z);
		Assert.Equal(20, c.ShiQiao_T1.StraightLength);
		// What was null stays null: an array, a placement and a segment.
		Assert.Null(c.MuQiaoRoads);
		Assert.Null(road.Item_CiTiePosition);
		Assert.Null(c.ShiTai_T1);
	}

	[Fact]
	public void ACorruptArrayLengthThrows()
	{
		byte[] bytes = Writer.WriteToBytes(Sample(), false);
		// The Configs array's length comes first; a negative one other than -1 is corrupt.
		BitConverter.GetBytes(-7).CopyTo(bytes, 0);
		Assert.Throws<SerializationException>(() => Reader.ReadFromBytes(new Opt_ScenceConfigs(), bytes));
		// A positive length of two million makes the read throw as well.
		BitConverter.GetBytes(2000000).CopyTo(bytes, 0);
		Assert.Throws<SerializationException>(() => Reader.ReadFromBytes(new Opt_ScenceConfigs(), bytes));
	}
}
