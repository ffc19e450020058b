/*
 * Extension lookups on StageList whose values come from attributes on the enum members, read once
 * into static dictionaries by ValueAttribute.LoadDict. A stage that lacks the attribute a lookup
 * needs throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

using WitchTravel4.Game.Resource;

namespace WitchTravel4.Game
{
    static class StageListEx
    {
        /// <summary>
        /// Item1 is the display name and Item2 the secret item; the one-argument StageDataAttribute
        /// stores StageSecretItem.Not.
        /// </summary>
        static Dictionary<StageList, Tuple<string, StageSecretItem>> data = 
            ValueAttribute.LoadDict<StageList, StageDataAttribute, string, StageSecretItem>();
        static Dictionary<StageList, StageClassification> classification = ValueAttribute.LoadDict<StageList, StageClassificationAttribute, StageClassification>();
        /// <summary>
        /// Maps each stage to the bitmap shown in its stage select cell.
        /// </summary>
        static Dictionary<StageList, BitmapResourceList> stageImage = ValueAttribute.LoadDict<StageList, StageSelectImageAttribute, BitmapResourceList>();
    
        /// <summary>
        /// ステージの正式名称を取得します。（りえステージをクリアしていない場合は「りえ」を返します)
        /// </summary>
        /// <param name="stage"></param>
        /// <param name="isClear"></param>
        /// <returns></returns>
        public static string GetStageName(this StageList stage, bool isClear)
        {
            // LieStage shows a placeholder name until it is cleared; every other stage ignores
            // isClear.
            if (stage == StageList.LieStage && !isClear) return "りえ";

            return data[stage].Item1;
        }
        
        /// <summary>
        /// このステージにある秘密のアイテムを取得します。
        /// </summary>
        /// <param name="stage"></param>
        /// <returns></returns>
        public static StageSecretItem GetSecretItem(this StageList stage)
        {
            // A stage whose item is Not throws MissingFieldException, so callers check
            // GetSecretItemNameFind first, as the stage select message does.
            if (GetSecretItemNameFind(stage)) return data[stage].Item2; 
            else throw new System.MissingFieldException();
        }

        /// <summary>
        /// このステージにあるアイテム種類を問い合わせます。
        /// </summary>
        /// <param name="stage"></param>
        /// <returns>秘密アイテムがあればtrueを返します。</returns>
        public static bool GetSecretItemNameFind(this StageList stage)
        {
            // True for any secret item other than StageSecretItem.Not.
            return data[stage].Item2 != StageSecretItem.Not;
        }

        /// <summary>
        /// ステージの分類を取得します。
        /// </summary>
        /// <param name="stage"></param>
        /// <returns></returns>
        public static StageClassification GetClassification(this StageList stage)
        {
            return classification[stage];
        }

        /// <summary>
        /// ステージ画像リソースを取得します。
        /// </summary>
        /// <param name="stage"></param>
        /// <returns></returns>
        public static BitmapResourceList GetImageResouce(this StageList stage)
        {
            return stageImage[stage];
        }
    }
}
