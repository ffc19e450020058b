/*
 * Loads one area of a stage from リソース/マップ/{stage}-{area}.txt into a single shared instance. Lines
 * before a line reading map are space-separated entries handled by LoadEntry. Each line after it
 * is a row of mass letters read through ParseMass. Load then builds the column-major BackView grid
 * and the tile frame counts. Any parse error is rethrown as a FormatException naming the file and
 * the 1-based line.
 */
namespace WitchTravel4.Game
{
	using Gui;
	using Resource;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Windows;

	/// <summary>遊んでいるステージのエリアのマップを表します。</summary>
	sealed class MapData
	{
		/// <summary>マップの唯一のインスタンスを取得します。</summary>
		public static readonly MapData Instance = new MapData();

		/// <summary>マップファイルでマスを表す文字 (BackViewProperty の値の頭文字)</summary>
		static readonly Dictionary<char, BackViewProperty> massLetter =
			ValueAttribute.LoadDict<BackViewProperty, ValueAttribute, string>().ToDictionary(i => i.Value[0], i => i.Key);

		/// <summary>ステージ番号 (StageList) を取得します。</summary>
		public int StageNum;

		/// <summary>エリア番号を取得します。</summary>
		public int AreaNum;

		/// <summary>BGM 番号 (BGMList) を取得します。</summary>
		public int BGMNum;

		/// <summary>ボスのいるエリアかどうかを取得します。</summary>
		public bool IsBossArea;

		/// <summary>マスの配列 [列, 行] を取得します。</summary>
		public MapMassState[,] BackView;

		/// <summary>マップチップのフレームの列数を取得します。</summary>
		public int MapTileFrameCountX;

		/// <summary>マップチップのフレームの行数を取得します。</summary>
		public int MapTileFrameCountY;

		/// <summary>プレイヤーの開始位置の一覧を取得します。</summary>
		public Vector[] PlayerPosition;

		/// <summary>ドアの一覧を取得します。</summary>
		public readonly List<DoorProperty> Door = new List<DoorProperty>();

		/// <summary>敵の一覧を取得します。</summary>
		public readonly List<EnemyProperty> Enemies = new List<EnemyProperty>();

		/// <summary>仕掛けの一覧を取得します。</summary>
		public readonly List<TrapProperty> Traps = new List<TrapProperty>();

		/// <summary>アイテムの一覧を取得します。</summary>
		public readonly List<ItemProperty> Items = new List<ItemProperty>();

		/// <summary>マップの横幅 (ピクセル) を取得します。</summary>
		public int MapWidth { get { return this.BackView.GetLength(0) * 20; } }

		/// <summary>マップの高さ (ピクセル) を取得します。</summary>
		public int MapHeight { get { return this.BackView.GetLength(1) * 12; } }

		MapData()
		{
		}

		/// <summary>指定したステージのエリアのマップファイルを読み込みます。</summary>
		/// <param name="stageNum">ステージ番号 (StageList)</param>
		/// <param name="areaNum">エリア番号</param>
		public void Load(int stageNum, int areaNum)
		{
			// The path is relative, so it resolves against the current directory; the tests switch
			// that folder before loading.
			string path = "リソース/マップ/" + stageNum + "-" + areaNum + ".txt";
			// The file is read outside the try and before any field changes, so a missing file
			// throws its own IO exception and keeps the previous area intact.
			string[] lines = File.ReadAllLines(path);

			// From here on, fields are replaced before parsing. A Load that fails later leaves
			// these fields and lists new or partly refilled, while BackView and PlayerPosition
			// still hold the previous area.
			this.StageNum = stageNum;
			this.AreaNum = areaNum;
			this.BGMNum = 0;
			this.IsBossArea = false;
			this.Door.Clear();
			this.Enemies.Clear();
			this.Traps.Clear();
			this.Items.Clear();
			var players = new List<Vector>();
			var rows = new List<BackViewProperty[]>();
			bool isMap = false;

			for(int i = 0; i < lines.Length; i++)
			{
				try
				{
					if(isMap)
					{
						// マスの行
						rows.Add(lines[i].Select(ParseMass).ToArray());
						// Every row must be as long as the first, and the first row always passes.
						if(rows[rows.Count - 1].Length != rows[0].Length) throw new FormatException("行の長さが揃っていません");
					}
					else if(lines[i].Trim() == "map") isMap = true;
					else this.LoadEntry(lines[i].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), players);
				}
				catch(Exception e)
				{
					// Wraps any error with the path and 1-based line, including a missing word
					// (index out of range) or a number that fails to parse. The original error
					// stays as the inner exception.
					throw new FormatException(path + " の " + (i + 1) + " 行目: " + e.Message, e);
				}
			}
			// This also rejects a file with no map line: Count is 0, so the || never reads
			// rows[0].
			if(rows.Count < 30 || rows[0].Length < 20) throw new FormatException(path + ": マップは 20 x 30 マス以上必要です");

			// The grid is indexed [column, row], while rows is [row][column], hence rows[y][x].
			this.BackView = new MapMassState[rows[0].Length, rows.Count];
			for(int x = 0; x < this.BackView.GetLength(0); x++)
			{
				for(int y = 0; y < this.BackView.GetLength(1); y++)
				{
					// The frame column is the enum's integer value and the frame row is always 0,
					// so MapTileFrameCountY always comes out as 1.
					this.BackView[x, y] = new MapMassState { Property = rows[y][x], FrameX = (int)rows[y][x], FrameY = 0 };
				}
			}
			// For example, when the largest FrameX present is 2, the count is 3.
			this.MapTileFrameCountX = this.BackView.Cast<MapMassState>().Max(i => i.FrameX) + 1;
			this.MapTileFrameCountY = this.BackView.Cast<MapMassState>().Max(i => i.FrameY) + 1;
			this.PlayerPosition = players.ToArray();
		}

		/// <summary>マップファイルの map より前の 1 行を読み込みます。</summary>
		void LoadEntry(string[] words, List<Vector> players)
		{
			// Blank or space-only lines are skipped.
			if(words.Length == 0) return;
			switch(words[0])
			{
				case "bgm":
					this.BGMNum = (int)ParseName<BGMList>(words[1]);
					break;
				case "boss":
					this.IsBossArea = true;
					break;
				case "player":
					players.Add(ParseMassPoint(words, 1));
					break;
				// The format is door column row nextArea nextStartPoint. The rectangle starts at
				// the door's pixel position and is one mass wide and two masses tall.
				case "door":
					var point = ParseMassPoint(words, 1);
					this.Door.Add(new DoorProperty
					{
						Rect = new Rect((System.Windows.Point)point, SizeEx.GetMassSize(1, 2)),
						Point = point,
						NextArea = int.Parse(words[3]),
						NextStartPoint = int.Parse(words[4])
					});
					break;
				case "enemy":
					// enemy and trap take name, direction, column and row; item takes name, column
					// and row.
					this.Enemies.Add(new EnemyProperty { ID = ParseName<EnemyList>(words[1]), Direction = ParseName<Direction>(words[2]), Point = ParseMassPoint(words, 3) });
					break;
				case "trap":
					this.Traps.Add(new TrapProperty { ID = ParseName<TrapList>(words[1]), Direction = ParseName<Direction>(words[2]), Point = ParseMassPoint(words, 3) });
					break;
				case "item":
					this.Items.Add(new ItemProperty { ID = ParseName<ItemList>(words[1]), Point = ParseMassPoint(words, 2) });
					break;
				default:
					throw new FormatException("不明な語です: " + words[0]);
			}
		}

		/// <summary>マスを表す文字を読み込みます。</summary>
		static BackViewProperty ParseMass(char letter)
		{
			BackViewProperty property;
			// Any letter without a mapping rejects the line, including a space inside a row.
			if(!massLetter.TryGetValue(letter, out property)) throw new FormatException("不明な文字です: " + letter);
			return property;
		}

		/// <summary>列挙体の名前を読み込みます。</summary>
		static T ParseName<T>(string name)
		{
			// IsDefined with a string checks member names only and is case-sensitive. A numeric
			// string such as 1, or a name with different casing, is rejected here, although
			// Enum.Parse would accept it.
			if(!Enum.IsDefined(typeof(T), name)) throw new FormatException("不明な名前です: " + name);
			return (T)Enum.Parse(typeof(T), name);
		}

		/// <summary>マス単位の位置 (列 行) を読み込み、ピクセルの位置にします。</summary>
		static Vector ParseMassPoint(string[] words, int index)
		{
			// words[index] is the column and words[index + 1] is the row, both counted in masses.
			return (Vector)PointEx.GetMassPoint(int.Parse(words[index]), int.Parse(words[index + 1]));
		}
	}

	/// <summary>マップのドアを表します。</summary>
	sealed class DoorProperty
	{
		/// <summary>ドアの矩形 (20 x 24)</summary>
		public Rect Rect;

		/// <summary>ドアの位置 (左上)</summary>
		public Vector Point;

		/// <summary>ドアの先のエリア番号</summary>
		public int NextArea;

		/// <summary>ドアの先のエリアでの開始位置の番号</summary>
		public int NextStartPoint;
	}

	/// <summary>マップに置く敵を表します。</summary>
	sealed class EnemyProperty
	{
		public EnemyList ID;
		public Direction Direction;
		public Vector Point;
	}

	/// <summary>マップに置く仕掛けを表します。</summary>
	sealed class TrapProperty
	{
		public TrapList ID;
		public Direction Direction;
		public Vector Point;
	}

	/// <summary>マップに置くアイテムを表します。</summary>
	sealed class ItemProperty
	{
		public ItemList ID;
		public Vector Point;
	}
}
