/*
 * Tests MapData.Load against a copy of TestMap.txt placed as map 7-2 in a fresh WorkFolder. It
 * covers the parsed masses and entries, HitTestWall inside and beyond the map's edges, and the
 * error messages for a bad letter, name, word and a missing file.
 */
using System;
using System.IO;
using System.Windows;
using WitchTravel4.Game;
using WitchTravel4.Game.Gui;
using WitchTravel4.Game.Resource;
using Xunit;

namespace WitchTravel4.Tests
{
	public class MapDataTests
	{
		/// <summary>TestMap.txt を作業フォルダのマップ 7-2 として置きます。</summary>
		static void PutTestMap(Func<string, string> change = null)
		{
			// Line endings become \n so that the tests' Replace patterns, which join rows with \n,
			// match however the copied file ends its lines.
			string text = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestMap.txt")).Replace("\r\n", "\n");
			Directory.CreateDirectory("リソース/マップ");
			File.WriteAllText("リソース/マップ/7-2.txt", change == null ? text : change(text));
		}

		[Fact]
		public void LoadReadsTheMassesAndEveryEntry()
		{
			using (new WorkFolder())
			{
				PutTestMap();
				var map = MapData.Instance;
				map.Load(7, 2);
				// Loading twice checks that Load clears the lists; otherwise the Assert.Single
				// checks below would see two of each.
				map.Load(7, 2);

				Assert.Equal(7, map.StageNum);
				Assert.Equal(2, map.AreaNum);
				Assert.Equal((int)BGMList.MaidStage, map.BGMNum);
				Assert.True(map.IsBossArea);

				Assert.Equal(20, map.BackView.GetLength(0));
				Assert.Equal(30, map.BackView.GetLength(1));
				// 20 columns × 20 pixels = 400 and 30 rows × 12 pixels = 360.
				Assert.Equal(400, map.MapWidth);
				Assert.Equal(360, map.MapHeight);
				Assert.Equal(BackViewProperty.Wall, map.BackView[0, 0].Property);
				Assert.Equal(BackViewProperty.Back, map.BackView[5, 5].Property);
				Assert.Equal(BackViewProperty.Ladder, map.BackView[10, 25].Property);
				Assert.Equal(BackViewProperty.Wall, map.BackView[10, 28].Property);
				Assert.Equal(2, map.BackView[10, 25].FrameX);
				Assert.Equal(0, map.BackView[10, 25].FrameY);
				Assert.Equal(3, map.MapTileFrameCountX);
				Assert.Equal(1, map.MapTileFrameCountY);

				Assert.Equal(new[] { new Vector(20, 312), new Vector(300, 312) }, map.PlayerPosition);
				var door = Assert.Single(map.Door);
				Assert.Equal(new Rect(360, 312, 20, 24), door.Rect);
				Assert.Equal(new Vector(360, 312), door.Point);
				Assert.Equal(1, door.NextArea);
				Assert.Equal(0, door.NextStartPoint);
				var enemy = Assert.Single(map.Enemies);
				Assert.Equal(EnemyList.Bat, enemy.ID);
				Assert.Equal(Direction.Left, enemy.Direction);
				Assert.Equal(new Vector(200, 240), enemy.Point);
				var trap = Assert.Single(map.Traps);
				Assert.Equal(TrapList.Needle, trap.ID);
				Assert.Equal(Direction.Right, trap.Direction);
				Assert.Equal(new Vector(240, 324), trap.Point);
				var item = Assert.Single(map.Items);
				Assert.Equal(ItemList.SecretItem, item.ID);
				Assert.Equal(new Vector(100, 324), item.Point);
			}
		}

		[Fact]
		public void HitTestWallIsFalseOutsideTheMap()
		{
			using (new WorkFolder())
			{
				PutTestMap();
				MapData.Instance.Load(7, 2);
				var back = MapData.Instance.BackView;

				Assert.True(back.HitTestWall(0, 5));
				Assert.False(back.HitTestWall(5, 5));
				Assert.False(back.HitTestWall(10, 25));
				// A negative row, or column 20 on a 20-column map, lies outside the map, and
				// outside counts as no wall.
				Assert.False(back.HitTestWall(5, -1));
				Assert.False(back.HitTestWall(20, 5));
			}
		}

		[Fact]
		public void BadMapFilesFailNamingTheFileAndLine()
		{
			using (new WorkFolder())
			{
				// Puts the unknown letter x into a mass row; the message must name the file, the
				// line and the letter.
				PutTestMap(text => text.Replace("wbbbbbbbbbbbbbbbbbbw\nwbbb", "wbbbbbbbbbxbbbbbbbbw\nwbbb"));
				var e = Assert.Throws<FormatException>(() => MapData.Instance.Load(7, 2));
				Assert.Contains("リソース/マップ/7-2.txt の 11 行目", e.Message);
				Assert.Contains("x", e.Message);

				PutTestMap(text => text.Replace("enemy Bat", "enemy Dragon"));
				e = Assert.Throws<FormatException>(() => MapData.Instance.Load(7, 2));
				Assert.Contains("リソース/マップ/7-2.txt の 6 行目", e.Message);
				Assert.Contains("Dragon", e.Message);

				// An unknown entry word fails through LoadEntry's default case.
				PutTestMap(text => text.Replace("boss", "bosss"));
				e = Assert.Throws<FormatException>(() => MapData.Instance.Load(7, 2));
				Assert.Contains("リソース/マップ/7-2.txt の 2 行目", e.Message);

				// A missing file is not wrapped because ReadAllLines runs outside Load's try, so
				// an IO exception carrying the path surfaces instead.
				var missing = Assert.ThrowsAny<IOException>(() => MapData.Instance.Load(7, 3));
				Assert.Contains("7-3.txt", missing.Message);
			}
		}
	}
}
