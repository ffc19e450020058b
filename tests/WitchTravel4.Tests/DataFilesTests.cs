/*
 * Checks the data files copied next to the test assembly. Every image must exist and be at least
 * one frame large, and every BGM must look like an MP3. The story texts must be present. Each
 * stage's areas, walked from area 0 through their doors, must reach a boss and together place
 * every enemy, trap and item kind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WitchTravel4.Game;
using WitchTravel4.Game.Resource;
using Xunit;

namespace WitchTravel4.Tests
{
	/// <summary>ゲームが開くデータ (ゲームのビルドがテストの出力フォルダにもコピーするもの)</summary>
	public class DataFilesTests
	{
		static readonly string gameFolder = AppDomain.CurrentDomain.BaseDirectory;

		/// <summary>PNG の IHDR から幅と高さを読みます。</summary>
		static int[] ReadPngSize(string path)
		{
			// A PNG starts with an 8-byte signature followed by the IHDR length and type, so the
			// width is the big-endian 32-bit value at byte 16 and the height is at byte 20.
			byte[] head = File.ReadAllBytes(path).Take(24).ToArray();
			return new[] { 16, 20 }.Select(i => (head[i] << 24) | (head[i + 1] << 16) | (head[i + 2] << 8) | head[i + 3]).ToArray();
		}

		[Fact]
		public void EveryImageHasItsFileAtLeastOneFrameLargeAndEveryBGMItsMp3()
		{
			foreach (BitmapResourceList resource in Enum.GetValues(typeof(BitmapResourceList)))
			{
				string path = Path.Combine(gameFolder, "リソース/画像/" + resource.GetPath() + ".png");
				Assert.True(File.Exists(path), path);
				int[] size = ReadPngSize(path);
				// マップチップは 背景 | 壁 | はしご の 3 フレーム
				int frames = resource.ToString().StartsWith("MapChip") ? 3 : 1;
				// Only the width is multiplied, because map chip frames lie side by side.
				Assert.True(size[0] >= resource.GetSize().Width * frames && size[1] >= resource.GetSize().Height, path);
			}
			foreach (BGMList bgm in Enum.GetValues(typeof(BGMList)))
			{
				// BGM files are named by the enum's integer value, not its name.
				string path = Path.Combine(gameFolder, "リソース/bgm/" + (int)bgm + ".mp3");
				Assert.True(File.Exists(path), path);
				byte[] head = File.ReadAllBytes(path).Take(3).ToArray();
				// MPEG オーディオのフレームヘッダ (11 ビットの同期) か ID3 タグ
				Assert.True((head[0] == 0xFF && (head[1] & 0xE0) == 0xE0) || (head[0] == 'I' && head[1] == 'D' && head[2] == '3'), path);
			}
		}

		[Fact]
		public void OpeningAndEndingTextsAreThere()
		{
			Assert.NotEmpty(File.ReadAllLines(Path.Combine(gameFolder, "ストーリー.txt")));
			Assert.NotEmpty(File.ReadAllLines(Path.Combine(gameFolder, "end.dat")));
		}

		[Fact]
		public void EveryStageLeadsThroughItsDoorsToABossAndTheMapsHoldEveryEntry()
		{
			string old = Environment.CurrentDirectory;
			// MapData.Load opens a relative path, so the game folder must be the current
			// directory; finally puts the old one back.
			Environment.CurrentDirectory = gameFolder;
			try
			{
				var map = MapData.Instance;
				var enemies = new HashSet<EnemyList>();
				var traps = new HashSet<TrapList>();
				var items = new HashSet<ItemList>();

				foreach (StageList stage in Enum.GetValues(typeof(StageList)))
				{
					bool isBossReached = false;
					var visited = new HashSet<int>();
					var areas = new Queue<int>();
					areas.Enqueue(0);
					while (areas.Count > 0)
					{
						int area = areas.Dequeue();
						// Different doors can queue the same area many times; visited makes each
						// area load once.
						if (!visited.Add(area)) continue;
						map.Load((int)stage, area);
						string name = stage + " " + area;

						foreach (var point in map.PlayerPosition)
							Assert.True(map.BackView.HitTestWall(point.GetMassX(), point.GetMassY() + 2), name + ": 開始位置の下に床がありません");
						if (area == 0)
							Assert.Equal(stage.GetSecretItemNameFind(), map.Items.Any(i => i.ID == ItemList.SecretItem));
						isBossReached |= map.IsBossArea && map.Enemies.Count > 0;
						enemies.UnionWith(map.Enemies.Select(i => i.ID));
						traps.UnionWith(map.Traps.Select(i => i.ID));
						items.UnionWith(map.Items.Select(i => i.ID));

						// ToList copies the doors because Load inside the loop clears map.Door,
						// which would break the enumeration. After the loop the map holds the last
						// door's area, which is fine because this area's checks are already done.
						foreach (var door in map.Door.ToList())
						{
							map.Load((int)stage, door.NextArea);
							Assert.True(door.NextStartPoint < map.PlayerPosition.Length, name + ": ドアの先に開始位置がありません");
							areas.Enqueue(door.NextArea);
						}
					}
					Assert.True(isBossReached, stage + ": ボスのエリアに着きません");
				}

				// Every enum member must appear in at least one map.
				Assert.Empty(Enum.GetNames(typeof(EnemyList)).Except(enemies.Select(i => i.ToString())));
				Assert.Empty(Enum.GetNames(typeof(TrapList)).Except(traps.Select(i => i.ToString())));
				Assert.Empty(Enum.GetNames(typeof(ItemList)).Except(items.Select(i => i.ToString())));
			}
			finally
			{
				Environment.CurrentDirectory = old;
			}
		}
	}
}
