/*
 * Keeps the items placed on the current map in a static list and applies each item's effect when
 * the player touches it. InitList rebuilds the list from the map data. Draw chooses the bitmap by
 * offsetting Item0 by the item's ID, so the two enum orders must line up. Action tests overlap
 * with the player and, except for continue points, removes the item from List after its effect.
 */
using System.Collections.Generic;
using System.Windows.Media;
using WitchTravel4.Game.Gui;
using WitchTravel4.Game.Resource;

namespace WitchTravel4.Game
{
    internal sealed class ItemState : StateBase
    {
        public static readonly List<ItemState> List = new List<ItemState>();
        /// <summary>
        /// アイテムリストを初期化します。
        /// </summary>
        public static void InitList()
        {
            // Clearing first makes a repeated call replace the items instead of appending to them.
            List.Clear();
            foreach (ItemProperty item in MapData.Instance.Items)
            {
                // Create sets only the ID and a one-square size, so the position is copied from
                // the map data here.
                ItemState s = Create(item.ID);
                s.Point = item.Point;
                List.Add(s);
            }
        }
        private ItemList id;
        public ItemList ID { get { return this.id; } private set { this.id = value; } }
        /// <summary>
        /// 指定したIDの 1 マスのアイテムを生成します。
        /// </summary>
        /// <param name="id">アイテムの種類</param>
        /// <returns>作られたアイテムのオブジェクト</returns>
        public static ItemState Create(ItemList id)
        {
            ItemState item = new ItemState();
            item.ID = id;
            item.Size = SizeEx.GetMassSize(1, 1);
            return item;
        }
        public override void Draw(DrawingContext dc)
        {
            BitmapRenderer r = this.Renderer;
            // Example: an ID whose value is 2 draws the resource at Item0 + 2; FrameX, FrameY and
            // Direction keep whatever the renderer already holds.
            r.Resource = BitmapResource.Dict[(BitmapResourceList)((int)BitmapResourceList.Item0 + (int)this.ID)];
            r.Point = this.Point;
            r.Render(dc);
        }
        /// <summary>
        /// プレイヤーが触れたら、アイテムの効果を与えます。
        /// </summary>
        public override void Action()
        {
            PlayerState player = PlayerState.Instance;
            // With no overlap the item has no effect and stays in List.
            if (!MapObjectAction.HitTestObject(this, player))
                return;
            switch (this.ID)
            {
                case ItemList.HpHeel:
                    player.Hp += 5;
                    break;
                case ItemList.MpHeel:
                    player.Mp += 20;
                    break;
                case ItemList.OneUp:
                    player.Life += 1;
                    break;
                case ItemList.ContinuePoint:
                    // コンティニューポイントは消えずに、その場所を再開地点にします。
                    player.SetRestartPoint(MapData.Instance.AreaNum, this.Point);
                    // Returning skips the Remove below, so a continue point stays and sets the
                    // restart point again on every frame the player overlaps it.
                    return;
                case ItemList.SecretItem:
                    StagePlayData.Instance.StageClearState[(StageList)MapData.Instance.StageNum].IsGetSecretItem = true;
                    break;
            }
            // Reached by every case except ContinuePoint, including an ID with no case, which is
            // removed without any effect.
            List.Remove(this);
        }
    }
}
