/*
 * Holds the per-frame behaviour of enemies, the player and shots as extension methods working on
 * the singleton map and player state. Scene code calls the input and AI steps (walk, jump, slide,
 * ladder, chase, turn) to fill MoveX, MoveY and Gravity. CharaUpdataPoint then clamps those moves
 * against the map edges and wall cells before applying them. The map is a grid of cells treated as
 * 20 px wide and 12 px high, so pixel values become cell indices through the RectEx helpers and
 * turn back into pixels by multiplying. Damage sets a 999 invincibility value and spawns blood,
 * and shots live in the shared ShotState.List.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using WitchTravel4.Game.Gui;

namespace WitchTravel4.Game
{
    /// <summary>
    /// オブジェクトのアクション
    /// </summary>
    static class MapObjectAction
    {
        #region 汎用動作

        /// <summary>
        /// 指定配列に敵の状態に合わせた画像を設定する
        /// </summary>
        /// <param name="state"></param>
        /// <param name="frameX"></param>
        /// <param name="frameY"></param>
        /// <param name="ary"></param>
        /// <param name="drawPointFunc"></param>
        public static void DrawBodyArray(this EnemyState state, int frameX, int frameY, BitmapRenderer[] ary, Func<int, Vector> drawPointFunc)
        {
            // Copies the enemy's own renderer settings onto every extra renderer, so multi-part
            // bodies share image, facing and mask. Only the point differs, taken from
            // drawPointFunc for each index, and every part shows the same frame.
            var renderer = state.Renderer;
            for (int i = 0; i < ary.Length; i++)
            {
                BitmapRenderer item = ary[i];
                item.Resource = renderer.Resource;
                item.Direction = renderer.Direction;
                item.IsUseMask = renderer.IsUseMask;
                item.Point = drawPointFunc(i);
                item.FrameX = frameX;
                item.FrameY = frameY;
            }
        }


        /// <summary>
        /// オブジェクト同士の当たり判定を取る
        /// </summary>
        /// <param name="state"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public static bool HitTestObject(this IState state, IState target)
        {
            // 判定が厳格だそうな為当たり判定を若干小さく仕様
            Rect body = state.BodyRect;
            // Shrinks only this object's box by 1 px on each side before testing. For example, a
            // 20x24 body at (100,50) tests as 18x22 at (101,51), so boxes whose edges merely touch
            // no longer count as a hit.
            body.X += 1;
            body.Y += 1;
            body.Width -= 2;
            body.Height -= 2;

            return body.IntersectsWith(target.BodyRect);
        }

        #endregion

        #region エネミー動作

        /// <summary>
        /// Places the blood point inside the object, offset by half of (Width - 20) and half of
        /// (Height - 12). For example, a 20x24 body at (100,50) gives the point (100,56).
        /// </summary>
        static void ShowBlood(this StateBase state)
        {
            // 血しぶきの生成
            Blood blood = Blood.Get();

            // 血しぶきのポイントを今の座標と同じ(中央寄り)に設定
            double x = state.X + (state.Width - 20) / 2;
            double y = state.Y + (state.Height - 12) / 2;
            blood.Point = new Vector(x, y);
        }

        /// <summary>
        /// 敵にダメージを与える
        /// </summary>
        /// <param name="state"></param>
        /// <param name="damage"></param>
        public static void EnemyGiveDamage(this EnemyState state, int damage)
        {
            // Damage lands only while InvincibleTime is 0. Setting it to 999 makes every later hit
            // ignored until it is back at 0, so one collision costs Hp once rather than on each
            // overlapping frame.
            if (state.InvincibleTime == 0)
            {
                state.Hp -= damage;
                state.InvincibleTime = 999;
                ShowBlood(state);
            }
        }

        /// <summary>
        /// 敵のプレイヤー追触を行う
        /// </summary>
        /// <param name="state"></param>
        public static void EnemyChase(this EnemyState state)
        {
            // プレイヤーの左右で敵の動きを変化
            Rect player = PlayerState.Instance.BodyRect;
            // Steps one pixel per call toward the player, on X and Y separately. When the player's
            // box lies within the enemy's span on an axis, that axis does not move.
            Rect body = state.BodyRect;

            if (player.Left < body.Left)
                state.X -= 1;

            else if (player.Right > body.Right)
                state.X += 1;

            if (player.Top < body.Top)
                state.Y -= 1;

            else if (player.Bottom > body.Bottom)
                state.Y += 1;
        }

        /// <summary>
        /// 移動中の处理
        /// </summary>
        /// <param name="state"></param>
        public static void CharaGravity(this EnemyState state)
        {
            // Gravity grows by 1 per call and is added to MoveY. A jump started at -14 therefore
            // contributes -13, -12 and so on, then speeds up downward. The move itself is applied
            // later by CharaUpdataPoint.
            state.Gravity += 1;
            state.MoveY += state.Gravity;
        }

        /// <summary>
        /// 床検索によって飛ぶ動作
        /// </summary>
        /// <param name="state"></param>
        /// <param name="jumpPower"></param>
        /// <param name="oldY">更新前のY座標で壁を掴んでいるかどうか判定する</param>
        public static void CharaJump(this EnemyState state, int jumpPower, double oldY)
        {
            // 足下が床の場合のみ飛ぶ
            if (CheckFloor(state, oldY))
            {
                // CheckFloor can also remove an enemy that has fallen below the map; in that case
                // it returns false and no jump is set.
                state.Gravity = jumpPower;
            }
        }


        /// <summary>
        /// プレイヤーが近くにいるかどうか
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static bool NearPlayerCheck(this EnemyState state)
        {
            // プレイヤーの周囲を検索範囲にする
            PlayerState player = PlayerState.Instance;
            // A 60x36 box starting 20 px left of and above the player's point. For example, a
            // player at (100,50) is searched over X 80–140 and Y 30–66.
            Rect search = new Rect(player.X - 20, player.Y - 20, 60, 36);

            return search.IntersectsWith(state.BodyRect);
        }

        /// <summary>
        /// 敵が下側に穴がないかの確認
        /// </summary>
        /// <param name="state"></param>
        /// <param name="oldY">更新前のY座標で壁を掴んでいるかどうか判定する</param>
        /// <returns></returns>
        public static bool CheckFloor(this EnemyState state, double oldY)
        {
            // マップの高さを１２で除算した結果、エネミーの下側がそれ以上の場合
            if (RectEx.GetMassBottom(state.BodyRect) >= MapData.Instance.MapHeight / 12)
            {
                // 落下したエネミーを消す
                state.Hp = 0;
                // The cell row of the body's bottom is compared with MapHeight / 12, the number of
                // rows; with MapHeight 480, row 40 or more counts as fallen. Removal from
                // EnemyState.List happens inside this check, so calling CheckFloor directly or
                // through CharaJump can take an enemy out of the list.
                EnemyState.List.Remove(state);
                return false;
            }

            // 足下が壁かどうか
            if (MapData.Instance.BackView[
                RectEx.GetMassLeft(state.BodyRect), // エネミーの存在座標X
                RectEx.GetMassBottom(state.BodyRect)].Property == BackViewProperty.Wall) // エネミーの足下Y
            {
                // Y座標が更新前と同じなら床の上にいる
                if (state.Y == oldY) return true;
            }
            // True only when the cell under the body's left column is a wall and Y equals oldY.
            // That means the enemy is resting, not passing through that row while falling or
            // rising.
            return false;
        }

        /// <summary>
        /// プレイヤーを探し、その方向を向く
        /// </summary>
        /// <param name="state"></param>
        public static void FindPlayer(this EnemyState state)
        {
            // プレイヤーの方向を向く
            Point player = RectEx.GetCenter(PlayerState.Instance.BodyRect);
            // Compares box centres; when the X values are equal, the facing is left as it was.
            Point enemy = RectEx.GetCenter(state.BodyRect);
            if (player.X < enemy.X)
                state.Direction = Direction.Left;

            else if (player.X > enemy.X)
                state.Direction = Direction.Right;
        }


        /// <summary>
        /// 廻りに穴がある場合方向を変える
        /// </summary>
        /// <param name="state"></param>
        public static void FindNearHoleTurn(this EnemyState state)
        {
            // Only the cell below the leading corner is tested: the left column when facing left,
            // the right column otherwise. The method returns without turning when the left column
            // is 0 or the right column is beyond the array.
            Rect body = state.BodyRect;
            MapMassState[,] back = MapData.Instance.BackView;
            // Example: facing left with left column 4 and Left 85, the limit is (4+1)*20 = 100.
            // Since 85 < 100, the enemy turns right when cell (4, bottom row) is not a wall.
            if (state.Direction == Direction.Left)
            {
                // Xが０以下に行く場合は
                if (RectEx.GetMassLeft(body) - 1 < 0) return;

                // 左下（ブロック単位）が壁かどうか
                if (back[RectEx.GetMassLeft(body), RectEx.GetMassBottom(body)].Property != BackViewProperty.Wall)

                    // ブロック単位の左右を行くと見ると左なら左端より足場が小さい場合
                    if (body.Left < (RectEx.GetMassLeft(body) + 1) * 20) state.Direction = Direction.Right;
            }
            else
            {
                // Xが配列以上に行く場合は
                if (RectEx.GetMassRight(body) >= back.GetLength(0)) return;

                // 右下（ブロック単位）が壁かどうか
                if (back[RectEx.GetMassRight(body), RectEx.GetMassBottom(body)].Property != BackViewProperty.Wall)

                    // ブロック単位の左右を行くと見ると左なら左端より足場が小さい場合
                    if (body.Right > RectEx.GetMassRight(body) * 20) state.Direction = Direction.Left;
            }
        }


        /// <summary>
        /// 壁に当たった場合方向を変える
        /// </summary>
        /// <param name="state"></param>
        public static void FindNearWallTurn(this EnemyState state, double oldX)
        {
            // 更新前後のMoveがなかったら
            // 更新前後のXは同じ数値だった場合
            // 逆の方向へ

            if (state.Direction == Direction.Left)
            {
                // Must be called after the position update. If the corrections held the enemy so
                // that X equals oldX, it turns around, and an enemy that did not try to move turns
                // as well.
                if (oldX == state.X) state.Direction = Direction.Right;
            }
            else
            {
                if (oldX == state.X) state.Direction = Direction.Left;
            }
        }

        /// <summary>
        /// 敵がプレイヤーの上にいるどうか
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static bool EnemyUnderPlayerCheck(this EnemyState state)
        {
            // 敵の下側を検索範囲にする
            PlayerState player = PlayerState.Instance;
            // The search box keeps the enemy's X span and top but is made MapHeight tall. It
            // therefore covers the enemy and everything beneath it, and the result is true when
            // the player overlaps that column.
            Rect search = state.BodyRect;
            search.Height = MapData.Instance.MapHeight;

            return player.BodyRect.IntersectsWith(search);
        }


        /// <summary>
        /// 敵とプレイヤーの接触・攻撃を行う
        /// </summary>
        /// <param name="state"></param>
        /// <param name="damage"></param>
        /// <param name="guardFunc"></param>
        public static void EnemyAndPlayerHit(this EnemyState state, int damage, Func<bool> guardFunc = null)
        {
            var player = PlayerState.Instance;
            // On contact without guardFunc, a standing player takes damage. A sliding player
            // instead defeats a 1-Hp enemy, or otherwise takes damage. With guardFunc, the same
            // rules apply when it returns false, and the player takes damage when it returns true.
            if (HitTestObject(state, player))
            {
                // 盾を使うかどうか
                if (guardFunc == null)
                {
                    // スライディング状態でない場合
                    if (player.SlidingState == SlidingState.Not) player.PlayerGiveDamage(damage);
                    else
                    {
                        // 体力が１の場合はエネミーをやっつける
                        if (state.Hp == 1) state.EnemyGiveDamage(1);
                        // そうでなければダメージを喰う
                        else player.PlayerGiveDamage(damage);
                    }
                }
                else
                {
                    if (!guardFunc())
                    {
                        // スライディング状態でない場合
                        if (player.SlidingState == SlidingState.Not) player.PlayerGiveDamage(damage);
                        else
                        {
                            // 体力が１の場合はエネミーをやっつける
                            if (state.Hp == 1) state.EnemyGiveDamage(1);
                            // そうでなければダメージを喰う
                            else player.PlayerGiveDamage(damage);
                        }
                    }
                    else player.PlayerGiveDamage(damage);
                }
            }
        }


        /// <summary>
        /// 敵とプレイヤーショットの接触を行う
        /// </summary>
        /// <param name="state"></param>
        /// <param name="guardFunc"></param>
        public static void EnemyAndPlayerShotHit(this EnemyState state, Func<ShotState, bool> guardFunc = null)
        {
            // Iterates a snapshot made by ToList, so hit shots can be removed from ShotState.List
            // inside the loop. After the first hit the enemy's InvincibleTime is 999, so the
            // remaining shots in the same call are skipped.
            ShotState.List.ToList().ForEach((shot) =>
            {
                // 弾の攻撃力が０の場合は無視する
                if (shot.Power == 0) return;

                if (state.InvincibleTime == 0)
                {
                    // Only Player-type shots are tested; shots of any other type are ignored here.
                    if (shot.ShotType == ShotType.Player)
                    {
                        if (MapObjectAction.HitTestObject(state, shot))
                        {
                            // A guardFunc returning true means the shot is blocked: no damage, and
                            // the shot stays in the list.
                            if (guardFunc == null)
                            {
                                state.EnemyGiveDamage(shot.Power);
                                ShotState.List.Remove(shot);
                            }
                            else
                            {
                                if (!guardFunc(shot))
                                {
                                    state.EnemyGiveDamage(shot.Power);
                                    ShotState.List.Remove(shot);
                                }
                            }
                        }
                    }
                }
            });
        }

        #endregion

        #region キャラクター

        #region キャラクター共通

        /// <summary>
        /// 移動中の处理
        /// </summary>
        /// <param name="state"></param>
        public static void CharaGravity(this PlayerState state)
        {
            // Player gravity is suspended entirely while holding a ladder. Otherwise sliding is
            // cancelled as soon as the cell under the left column is not a wall, for example when
            // sliding off a ledge, and Gravity then builds up as it does for enemies.
            if (state.LadderCatchState == LadderCatchState.Not)
            {
                // 地形情報取得時にマップ外を見るのでマップチェック
                if (!CharaMapEndCheck(state, RectEx.GetMassLeft(state.BodyRect), RectEx.GetMassBottom(state.BodyRect)))
                {
                    // 下側が壁でなければスライドをOFFにする
                    if (MapData.Instance.BackView[
                        RectEx.GetMassLeft(state.BodyRect),
                        RectEx.GetMassBottom(state.BodyRect)].Property != BackViewProperty.Wall)
                    {
                        state.SlidingState = SlidingState.Not;
                        state.SlidingTime = 0;
                    }
                }
                state.Gravity += 1;
                state.MoveY += state.Gravity;
            }
        }

        /// <summary>
        /// キャラクターのジャンプを行う
        /// </summary>
        /// <param name="state"></param>
        /// <param name="jumpPower"></param>
        public static void CharaJump(this PlayerState state, int jumpPower)
        {
            // Jumps only when Gravity is exactly 0. The vertical corrections set that on landing
            // or on hitting a ceiling, and PlayerJump sets it on key release. Jumping also lets go
            // of a ladder.
            if (state.Gravity == 0)
            {
                state.Gravity = jumpPower;
                state.LadderCatchState = LadderCatchState.Not;
            }
        }

        /// <summary>
        /// スライディング中の処理
        /// </summary>
        /// <param name="state"></param>
        /// <param name="move"></param>
        /// <returns></returns>
        static bool CharaSlidingMove(this PlayerState state, int move)
        {
            // Returns false for any facing other than Left or Right, which PlayerSliding then
            // reports as not sliding.
            if (state.Direction == Direction.Left)
            {
                state.MoveX -= move;
                return true;
            }
            else if (state.Direction == Direction.Right)
            {
                state.MoveX += move;
                return true;
            }
            return false;
        }


        /// <summary>
        /// XY座標の移動と補正を行う
        /// </summary>
        /// <param name="state"></param>
        public static void CharaUpdataPoint(this StateBase state)
        {
            // 当たり判定を加えて変数に加える
            CharaCorrection(state);
            // CharaCorrection must run first: it clamps X and Y and zeroes MoveX or MoveY on
            // collision, so these additions then move the body only as far as it may go.
            state.X += state.MoveX;
            state.Y += state.MoveY;

            //変数をリセットする
            state.MoveX = 0;
            // Moves last one frame; clearing them means the next frame's input and gravity steps
            // start from zero.
            state.MoveY = 0;
        }


        /// <summary>
        /// 無限マップの死亡ライン
        /// </summary>
        /// <param name="state"></param>
        public static void CharaInDeadLine(this PlayerState state)
        {
            // Example: with MapHeight 480 and Height 24, the player dies once Y exceeds 504, fully
            // below the map. ScrollEndPoint then takes the current point.
            if (state.Y > MapData.Instance.MapHeight + state.Height)
            {
                // 死亡して体力を０にして再び点から始まるようにする
                state.Hp = 0;
                state.ScrollEndPoint = state.Point;
            }
        }


        #region 移動の当たり判定

        /* 事故の経過・反省 -----------
         * 作ったメソッド ↓
         * CharaCorrection
         * CharaCorrectionMapEnd
         * CharaCorrectionWallLeftAndRight
         * CharaCorrectionWallTopAndBottom 
         * 
         * 実装したかった内容・実装してから悪い点は何処か
         * ・プレイヤーの其々の方向に渡って地形の判定を行いたかった
         * ・X方向の修正とY方向の修正を別計算にすることで
         * 　今まで発生しなかったバグの解決を目指した
         * ・上記のことを行うことでX軸方向と
         * 　Y軸方向が干渉しないだけと提案されたソース
         * 　（自身の実装が正しいかはわからないが）
         * 　を実装した
         * ・役割を分けるため処理を分け、それらを呼ぶメソッドを作成した
         * 
         * この実装を行った後の問題点
         * ・上記の方向により、プレイヤーの座標を移動しようとすると弄り過ぎて処理が汚くなる
         * ・現在の汚さを改善したとしてもバグ取り・地形補正の改良に工数予定物より掛かる
         * ・地形の判定は評価して簡単な処理で行えるようにして
         *   プレイヤーの方向による出力結果は上記で
         *   分けて実装すべき(それで工数掛かり悪いのだが・・)
         *   そうすれば地面を踏み込む敵を実装しやすそうである
         * ---------- 
         */


        /// <summary>
        /// 地形の当たり判定を行う
        /// </summary>
        /// <param name="state"></param>
        private static void CharaCorrection(this StateBase state)
        {
            // Order matters: map edges first, then horizontal walls, then vertical walls. Each
            // step reads BodyRect again at its start.
            CharaCorrectionMapEnd(state);
            CharaCorrectionWallLeftAndRight(state);
            CharaCorrectionWallTopAndBottom(state);
        }


        /// <summary>
        /// マップ端の補正をする
        /// </summary>
        /// <param name="state"></param>
        private static void CharaCorrectionMapEnd(this StateBase state)
        {
            MapData map = MapData.Instance;

            // マップ右端判定をしバグの解消
            double mapRight = map.MapWidth - state.Width;
            // mapRight is the largest X that keeps the whole body inside; for example, MapWidth
            // 640 and Width 20 give 620. mapBottom sits 1 px past the line CharaInDeadLine tests,
            // so a falling body stopped here still counts as dead.
            double mapBottom = map.MapHeight + state.Height + 1;

            // マップ左端の判定
            if (state.X + state.MoveX < 0)
            {
                // Each edge snaps the position to the limit and drops that axis's move. The top
                // and bottom edges also zero Gravity, so the rise or fall stops building.
                state.X = 0;
                state.MoveX = 0;
            }
            // マップ右端の判定
            if (state.X + state.MoveX > mapRight)
            {
                state.X = mapRight;
                state.MoveX = 0;
            }
            // マップ上端の判定
            if (state.Y + state.MoveY < 0)
            {
                state.Y = 0;
                state.MoveY = 0;
                state.Gravity = 0;
            }
            // マップ下端の判定
            if (state.Y + state.MoveY > mapBottom)
            {
                state.Y = mapBottom;
                state.MoveY = 0;
                state.Gravity = 0;
            }
        }


        /// <summary>
        /// 地形の補正を行う(左右・左右)
        /// </summary>
        /// <param name="state"></param>
        private static void CharaCorrectionWallLeftAndRight(this StateBase state)
        {
            MapMassState[,] back = MapData.Instance.BackView;
            Rect body = state.BodyRect;

            // 左右方向に移動してたら壁判定処理を行い押し戻す
            if (state.MoveX < 0)
            {
                // Scans columns from the body's left column toward 0. In each column it scans rows
                // from the top row up to, but not including, the bottom row. The first wall found
                // decides the result and ends the whole method, even when that wall is too far
                // away to clamp anything.
                for (int x = RectEx.GetMassLeft(body); x >= 0; x--)
                {
                    for (int y = RectEx.GetMassTop(body); y < RectEx.GetMassBottom(body); y++)
                    {
                        // マップ外を見ようとした場合無視する
                        if (CharaMapEndCheck(state, x, y)) continue;

                        if ((back[x, y].Property == BackViewProperty.Wall))
                        {
                            // 動かす座標を最初に登録する
                            double bottom = (x + 1) * 20;
                            // (x + 1) * 20 is the wall cell's right edge; if the intended new left
                            // edge would cross it, the body is placed against it. For example,
                            // wall column 4 gives 100, and Left 104 moving -6 aims at 98, so X
                            // becomes 100 and MoveX becomes 0.
                            double add = body.Left + state.MoveX;
                            if (bottom > add)
                            {
                                state.X = bottom;
                                state.MoveX = 0;
                            }
                            return;
                        }
                    }
                }
            }
            if (state.MoveX > 0)
            {
                // The same scan toward the right, from the body's right column to the last column
                // of the map.
                for (int x = RectEx.GetMassRight(body); x < back.GetLength(0); x++)
                {
                    for (int y = RectEx.GetMassTop(body); y < RectEx.GetMassBottom(body); y++)
                    {
                        // マップ外を見ようとした場合無視する
                        if (CharaMapEndCheck(state, x, y)) continue;

                        if ((back[x, y].Property == BackViewProperty.Wall))
                        {
                            // Places the body so its right edge meets the wall's left edge: wall
                            // column 10 gives 200 - Width. With Width 20 that is 180, so Left 175
                            // moving +6 (to 181) is clamped to X 180.
                            double left = (x * 20) - state.Width;
                            double add = body.Left + state.MoveX;
                            if (left < add)
                            {
                                state.X = left;
                                state.MoveX = 0;
                            }
                            return;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 地形の補正を行う(上下)
        /// </summary>
        /// <param name="state"></param>
        private static void CharaCorrectionWallTopAndBottom(this StateBase state)
        {
            MapMassState[,] back = MapData.Instance.BackView;
            Rect body = state.BodyRect;

            if (state.MoveY < 0)
            {
                // Here the roles are swapped: x walks cell rows from the top row upward, and y
                // walks columns from the left column up to, but not including, the right column.
                // That is why the array is read as back[y, x].
                for (int x = RectEx.GetMassTop(body); x >= 0; x--)
                {
                    for (int y = RectEx.GetMassLeft(body); y < RectEx.GetMassRight(body); y++)
                    {
                        // マップ外を見ようとした場合無視する
                        if (CharaMapEndCheck(state, y, x)) continue;

                        if ((back[y, x].Property == BackViewProperty.Wall))
                        {
                            // (x + 1) * 12 is the bottom edge of the wall row. For example, row 3
                            // gives 48, so Top 50 moving -5 (to 45) is held at Y 48, and zeroing
                            // Gravity ends the rise.
                            double top = (x + 1) * 12;
                            double add = body.Top + state.MoveY;
                            if (top > add)
                            {
                                state.Y = top;
                                state.MoveY = 0;
                                state.Gravity = 0;
                            }
                            return;
                        }
                    }
                }
            }
            else if (state.MoveY > 0)
            {
                // Downward scan from the bottom row to the last row of the map.
                for (int x = RectEx.GetMassBottom(body); x < back.GetLength(1); x++)
                {
                    for (int y = RectEx.GetMassLeft(body); y < RectEx.GetMassRight(body); y++)
                    {
                        // マップ外を見ようとした場合無視する
                        if (CharaMapEndCheck(state, y, x)) continue;

                        if ((back[y, x].Property == BackViewProperty.Wall))
                        {
                            // Puts the feet on the wall row's top edge: row 10 gives 120 - Height.
                            // With Height 24 that is 96, so Top 90 moving +8 (to 98) lands at Y
                            // 96. Gravity goes to 0, which is what CharaJump for the player waits
                            // for.
                            double bottom = (x * 12) - state.Height;
                            double add = body.Top + state.MoveY;
                            if (bottom < add)
                            {
                                state.Y = bottom;
                                state.MoveY = 0;
                                state.Gravity = 0;
                            }
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 指定した座標がマップ外かどうかチェックする
        /// </summary>
        /// <param name="state"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        static bool CharaMapEndCheck(this IState state, int x, int y)
        {
            MapMassState[,] back = MapData.Instance.BackView;
            // True for any index outside the BackView array in either dimension. Callers use it to
            // skip reads that would step off the grid.
            if (x < 0 | x >= back.GetLength(0)) return true;
            if (y < 0 | y >= back.GetLength(1)) return true;
            return false;
        }
        #endregion
        #endregion

        #region ショット

        /// <summary>
        /// 弾の余計なものの画面外を消去する
        /// </summary>
        /// <param name="shot"></param>
        public static void ShotInDeleteLine(this ShotState shot)
        {
            // Keeps the shot while its point stays within X -20..MapWidth and Y -20..MapHeight;
            // beyond any of these it is taken out of ShotState.List.
            var list = ShotState.List;
            var map = MapData.Instance;
            // ２０・１２加えているのはキャラの大きさ
            if (shot.X < -20) list.Remove(shot);
            else if (shot.X > map.MapWidth) list.Remove(shot);
            else if (shot.Y < -20) ShotState.List.Remove(shot);
            else if (shot.Y > map.MapHeight) list.Remove(shot);
        }

        /// <summary>
        /// プレイヤーの弾を追加する
        /// </summary>
        /// <param name="state"></param>
        /// <param name="power"></param>
        /// <param name="pattern"></param>
        /// <param name="draw"></param>
        /// <param name="act"></param>
        /// <param name="shot"></param>
        public static bool PlayerShotAdd(this PlayerState state, int power, int pattern,
            Action<ShotState, DrawingContext> draw, Action<ShotState> act, out ShotState shot)
        {
            // 初期化(なくても問題ない。コンパイルで怒れらに出るから書いている)
            shot = null;
            // Firing is refused while sliding or while ShotDelay is above 0. ShotDelay is set to
            // 999 after a shot, so the next one waits until it is back at 0.
            if (state.SlidingState != SlidingState.Not) return false;

            if (state.ShotDelay > 0) return false;

            if (KeyEventRunner.Keys[UseKey.CancelKey].State == KeyPressState.StartPress)
            {
                // 方向によって弾の出現位置を変更する
                int i = 0;
                // The shot appears 20 px ahead of the player and 5 px lower. For example, a player
                // at (100,50) fires from (120,55) when facing right and from (80,55) when facing
                // left.
                if (state.Direction == Direction.Left) i = -20;
                else i = 20;
                shot = new ShotState(pattern, power, ShotType.Player, state.Direction, state.X + i, state.Y + 5);
                shot.Draw = draw;
                shot.Action = act;
                // リストに追加
                ShotState.List.Add(shot);

                state.ShotDelay = 999;

                // Returns true only when a shot was created and handed back through shot;
                // otherwise shot stays null.
                return true;
            }
            return false;
        }

        #endregion

        #region プレイヤー専用

        /// <summary>
        /// プレイヤーが攻撃を受けたとき
        /// </summary>
        /// <param name="state"></param>
        /// <param name="damage"></param>
        public static void PlayerGiveDamage(this PlayerState state, int damage)
        {
            // Invincibility gates the whole method, including standing up from a slide.
            if (state.InvincibleTime == 0)
            {
                // スライディング中
                if (state.SlidingState == SlidingState.NowSliding)
                {
                    // 上が壁になっていなければ立つ
                    if (!MapData.Instance.BackView.HitTestWall(
                        RectEx.GetMassLeft(state.BodyRect),
                        RectEx.GetMassTop(state.BodyRect) - 1))
                    {
                        // サイズ・位置を元に戻す
                        state.Size = SizeEx.GetMassSize(1, 2);
                        // Standing up restores the two-cell height, so Y rises by one 12 px cell
                        // to keep the feet in place. If the cell above is a wall, the player stays
                        // in the sliding state and still takes the damage.
                        state.Y -= 12;
                        state.SlidingState = SlidingState.Not;
                    }
                }

                // Any accepted hit knocks the player off a ladder.
                state.LadderCatchState = LadderCatchState.Not;
                state.Hp -= damage;
                state.InvincibleTime = 999;

                state.ShowBlood();
            }
        }

        /// <summary>
        /// ドアに入ったら次のエリアへワープ
        /// </summary>
        /// <param name="state"></param>
        public static void PlayerNextArea(this PlayerState state)
        {
            // Only a door the player overlaps reacts, and only on the frame Up is first pressed.
            // Shots are cleared before the next area loads, and the break means at most one door
            // is used per call.
            foreach (DoorProperty door in MapData.Instance.Door)
            {
                if (door.Rect.IntersectsWith(state.BodyRect))
                {
                    //　次のエリアを操作する
                    if (KeyEventRunner.Keys[UseKey.UpKey].State == KeyPressState.StartPress)
                    {
                        var map = MapData.Instance;
                        // 弾のリストを空にする

                        ShotState.List.Clear();

                        map.Load(map.StageNum, door.NextArea);

                        // 最初から始まるので、スクロールで行くわけではないから。
                        Display.Instance.Scene = new StageScene(door.NextStartPoint, true);
                        break;
                    }
                }
            }
        }


        /// <summary>
        /// プレイヤージャンプ処理
        /// </summary>
        /// <param name="state"></param>
        public static void PlayerJump(this PlayerState state)
        {
            // Only the first frame of an OK press counts, and only when the cell above the head is
            // inside the map and not a wall; CharaJump then still needs Gravity at 0. If the head
            // cell is off the map, the method returns early and also skips the release check
            // below.
            if (KeyEventRunner.Keys[UseKey.OkayKey].State == KeyPressState.StartPress)
            {
                MapMassState[,] back = MapData.Instance.BackView;
                Rect body = state.BodyRect;

                // テストフィールドで画面の端をクリックすると
                // レイヤー情報が０になっているのでエラーが発生する
                // 解消
                // 画面外に移動した場合は０になるので出力されない
                if (CharaMapEndCheck(state, RectEx.GetMassLeft(body), RectEx.GetMassTop(body) - 1)) return;
                if (back[RectEx.GetMassLeft(body), RectEx.GetMassTop(body) - 1].Property != BackViewProperty.Wall)
                {
                    // -14 becomes Gravity, which rises by 1 per frame. Releasing OK while Gravity
                    // is still negative sets it to 0 and cuts the rise short, so a tap gives a
                    // short hop and a hold gives the full arc.
                    CharaJump(state, -14);
                }
            }


            // ジャンプを押して押しっぱなしだと飛ばないため
            // もし、放した場合にまだジャンプ中入れば、落下を初めから行う
            if (KeyEventRunner.Keys[UseKey.OkayKey].IsKeyUp())
            {
                // もし落下するためにジャンプしない
                if (state.Gravity < 0) state.Gravity = 0;
            }
        }


        /// <summary>
        /// プレイヤーの通常移動
        /// </summary>
        /// <param name="state"></param>
        public static void PlayerWalk(this PlayerState state)
        {
            // Left wins when both keys are held. Facing follows the key even while sliding or on a
            // ladder, but the 3 px step is added only when neither is active.
            if (KeyEventRunner.Keys[UseKey.LeftKey].IsKeyDown())
            {
                state.Direction = Direction.Left;
                if (state.SlidingState == SlidingState.Not & state.LadderCatchState == LadderCatchState.Not)
                {
                    state.MoveX -= 3;
                }
            }
            else if (KeyEventRunner.Keys[UseKey.RightKey].IsKeyDown())
            {
                state.Direction = Direction.Right;
                if (state.SlidingState == SlidingState.Not & state.LadderCatchState == LadderCatchState.Not)
                {
                    state.MoveX += 3;
                }
            }
        }

        /// <summary>
        /// プレイヤーのスライディング
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static SlidingState PlayerSliding(this PlayerState state)
        {
            // スライディングボタンを押していなければ
            if (state.SlidingState == SlidingState.Not)
            {
                // Entered each frame while not sliding. The size is reset to the standing 1x2
                // cells before the floor test, and a slide can start only when off a ladder with a
                // wall cell under the left column.
                if (state.LadderCatchState == LadderCatchState.Not)
                {
                    // 通常のサイズにしている
                    state.Size = SizeEx.GetMassSize(1, 2);
                    // 下側が壁の場合通常通りスライディング出来る
                    if (MapData.Instance.BackView.HitTestWall(
                        RectEx.GetMassLeft(state.BodyRect),
                        RectEx.GetMassBottom(state.BodyRect)))
                    {
                        // While sliding, the other branch counts the slide down and then pushes 6
                        // px per frame in the facing direction.
                        if (state.PlayerSlidingStart()) return SlidingState.NowSliding;
                    }
                }
            }
            else
            {
                // スライディング時間が０の場合
                if (state.PlayerSlidingTimeDown()) return SlidingState.Not;

                // スライディング中の場合
                if (state.CharaSlidingMove(6)) return SlidingState.NowSliding;
            }
            // Also reached when a slide cannot start or the facing is neither way, so the result
            // for that frame is Not.
            return SlidingState.Not;
        }

        /// <summary>
        /// スライディング開始の判定を行う
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        static bool PlayerSlidingStart(this PlayerState state)
        {
            // 下キー及びスライディング用キー判定
            if (KeyEventRunner.Keys[UseKey.DownKey].IsKeyDown())
            {
                // Down must be held while the cancel key is newly pressed on this frame.
                if (KeyEventRunner.Keys[UseKey.CancelKey].State == KeyPressState.StartPress)
                {
                    state.SlidingTime = 999;
                    state.Size = SizeEx.GetMassSize(1, 1);
                    // The height drops to one cell, so Y moves down 12 px to keep the feet on the
                    // floor.
                    state.Y += 12;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// スライディング時間カウントダウンと終了判定
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        static bool PlayerSlidingTimeDown(this PlayerState state)
        {
            MapMassState[,] back = MapData.Instance.BackView;
            // Counts down from the 999 set at the start. The stand-up test runs only on the frame
            // SlidingTime hits exactly 0.
            state.SlidingTime -= 1;
            if (state.SlidingTime == 0)
            {
                Rect body = state.BodyRect;
                // Checks the row just above the head in the left column. It also checks the right
                // column, except when the right column is past the array, where the left column is
                // read again. The slide ends only when both cells are free of walls.
                bool left = back[RectEx.GetMassLeft(body), RectEx.GetMassTop(body) - 1].Property == BackViewProperty.Wall;
                bool right = false;

                // 右侧が全体マップの配列より大きい場合
                if (RectEx.GetMassRight(body) >= back.GetLength(0))
                    right = back[RectEx.GetMassLeft(body), RectEx.GetMassTop(body) - 1].Property == BackViewProperty.Wall;

                // 右側が全体マップの配列より大きくなくたら右上で判定する
                else right = back[RectEx.GetMassRight(body), RectEx.GetMassTop(body) - 1].Property == BackViewProperty.Wall;

                // 左上と右上の両方が壁でなければ
                if (left == false & right == false)
                {
                    // サイズを戻す
                    state.Size = SizeEx.GetMassSize(1, 2);
                    // Standing up: back to two cells tall and 12 px higher, the reverse of
                    // PlayerSlidingStart.
                    state.Y -= 12;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// プレイヤーの梯子上移動を行う
        /// </summary>
        /// <param name="state"></param>
        public static void PlayerLadderUpDown(this PlayerState state)
        {
            MapMassState[,] back = MapData.Instance.BackView;
            Rect body = state.BodyRect;

            // Ladders are ignored entirely during auto-scroll.
            if (state.AutoScrollProperty == AutoScrollProperty.AutoScroll) return;

            // 捕まってなければ
            if (state.LadderCatchState == LadderCatchState.Not)
            {
                if (KeyEventRunner.Keys[UseKey.UpKey].IsKeyDown())
                {
                    // Grabbing needs Up held, no slide, a head cell inside the map, and a ladder
                    // in the head cell at the left column.
                    if (state.SlidingState == SlidingState.NowSliding) return;
                    // 穴に落ちてマップの下に出た場合は梯子を調べない
                    if (CharaMapEndCheck(state, RectEx.GetMassLeft(body), RectEx.GetMassTop(body))) return;

                    // 自分自身の判定が梯子なら
                    if (back[RectEx.GetMassLeft(body), RectEx.GetMassTop(body)].Property == BackViewProperty.Ladder)
                    {
                        // Snaps X to the left edge of that column so the body lines up with the
                        // ladder; for example, column 7 gives X 140.
                        state.X = RectEx.GetMassLeft(body) * 20;
                        state.LadderCatchState = LadderCatchState.NowCatch;
                    }
                }
            }
            else
            {
                // 上移動・下移動処理
                if (KeyEventRunner.Keys[UseKey.UpKey].IsKeyDown())
                {
                    // The climb moves 3 px per frame. Down is tested after Up, so holding both
                    // moves down, and Gravity is held at 0 while a key is pressed.
                    state.MoveY = -3;
                    state.Gravity = 0;
                }
                if (KeyEventRunner.Keys[UseKey.DownKey].IsKeyDown())
                {
                    state.MoveY = 3;
                    state.Gravity = 0;
                }

                // 下左が梯子でなければ捕まっていない状態へ
                if (back[RectEx.GetMassLeft(body), RectEx.GetMassBottom(body)].Property != BackViewProperty.Ladder)
                {
                    // 下側にBottomを底にしているから、底が１２未満なら
                    // Bottomを底を１２を単位に合わせた地点に位置する必要がある
                    var bottom = RectEx.GetMassBottom(body) * 12;
                    // Lets go once the cell under the left column is not a ladder and the body's
                    // bottom has passed that row's top edge. For example, bottom row 10 gives 120,
                    // so a Bottom of 121 releases.
                    if (bottom < body.Bottom)
                    {
                        // 捕まっていない状態へ
                        state.LadderCatchState = LadderCatchState.Not;
                    }
                }
                // 上左が梯子でなければ位置調整を行う
                if (back[RectEx.GetMassLeft(body), RectEx.GetMassTop(body)].Property != BackViewProperty.Ladder)
                {
                    // +1している理由は単位ありだとTopの位置に判定出来ない
                    // なので一番頭一個の上を見る必要がある
                    var top = (RectEx.GetMassTop(body) + 1) * 12;
                    // Stops the head from climbing past the ladder's top: when the head cell is
                    // not a ladder, Y is pushed down to the next row's top. For example, head row
                    // 5 gives 72, so a Top of 65 becomes Y 72.
                    if (top > body.Top)
                    {
                        state.Y = top;
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
