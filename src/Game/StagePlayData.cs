/*
 * Shared, serializable progress: one StageClearInfo per StageList value, saved through
 * DataContract. IsCanPlay unlocks stages in tiers by classification. First stages are open from
 * the start, Second needs every First stage cleared, Last1 needs every Second stage cleared, and
 * each later Last tier needs the previous final stage cleared. GetProgress reports the furthest
 * tier reached, and the stage select scene uses it to choose which cells to fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WitchTravel4.Game
{
    [DataContract]
    sealed class StagePlayData
    {
        public static StagePlayData Instance = new StagePlayData();

        /// <summary>
        /// Built once by the field initializer; Reset only clears the flags and never adds or
        /// removes entries.
        /// </summary>
        [DataMember]
        public readonly Dictionary<StageList, StageClearInfo> StageClearState = CreateStageClearState();

        private StagePlayData()
        {
            this.Reset();
        }

        public void Reset()
        {
            foreach (var info in this.StageClearState)
            {
                info.Value.IsGetSecretItem = false;
                info.Value.IsStageClear = false;
            }
        }

        private static Dictionary<StageList, StageClearInfo> CreateStageClearState()
        {
            var dict = new Dictionary<StageList, StageClearInfo>();
            var stageType = typeof(StageList);

            var names = Enum.GetNames(stageType);

            foreach (var name in names)
            {
                // Reads each enum member's value by reflection; two names with the same value
                // would make dict.Add throw ArgumentException.
                var value = (StageList)stageType.GetField(name).GetValue(null);
                dict.Add(value, new StageClearInfo());
            }
            return dict;
        }

        public bool IsCanPlay(StageList stage)
        {
            // A cleared stage is never playable again, so selecting it does nothing and its cell
            // shows a cross.
            if (!this.StageClearState[stage].IsStageClear)
            {
                switch (stage.GetClassification())
                {
                    case StageClassification.First:
                        return IsCanPlayFirstStage();
                    case StageClassification.Second:
                        return IsCanPlaySecondStage();
                    case StageClassification.Last1:
                        return IsCanPlayLast1Stage();
                    case StageClassification.Last2:
                        return IsCanPlayLast2Stage();
                    case StageClassification.Last3:
                        return IsCanPlayLast3Stage();
                    case StageClassification.Last4:
                        return IsCanPlayLast4Stage();
                    default:
                        throw new InvalidOperationException();
                }
            }
            return false;
        }

        public bool IsCanPlayFirstStage()
        {
            return true;
        }

        public bool IsCanPlaySecondStage()
        {
            var stageClearState = this.StageClearState;
            // If no stage is classified First, TrueForAll on the empty array returns true and
            // Second is open at once.
            var firstStageStates = Array.FindAll(stageClearState.ToArray(), i => i.Key.GetClassification() == StageClassification.First);
            return Array.TrueForAll(firstStageStates, i => i.Value.IsStageClear);
        }
        public bool IsCanPlayLast1Stage()
        {
            var stageClearState = this.StageClearState;
            var secondStageStates = Array.FindAll(stageClearState.ToArray(), i => i.Key.GetClassification() == StageClassification.Second); 
            return Array.TrueForAll(secondStageStates, i => i.Value.IsStageClear);
        }
        public bool IsCanPlayLast2Stage()
        {
            // LastStage1 through LastStage3 are single stages, so each Last tier checks just the
            // one before it.
            return this.StageClearState[StageList.LastStage1].IsStageClear;
        }
        public bool IsCanPlayLast3Stage()
        {
            return this.StageClearState[StageList.LastStage2].IsStageClear;
        }
        public bool IsCanPlayLast4Stage()
        {
            return this.StageClearState[StageList.LastStage3].IsStageClear;
        }

        /// <summary>
        /// クリアしたステージから現在の進行度を調べます。
        /// </summary>
        /// <returns></returns>
        public StageClassification GetProgress()
        {
            // Checks from the furthest tier down and returns the first one that is open;
            // IsCanPlayFirstStage is always true, so First is the fallback. Example: LastStage1
            // cleared but not LastStage2 gives Last2.
            if (this.IsCanPlayLast4Stage()) return StageClassification.Last4;
            if (this.IsCanPlayLast3Stage()) return StageClassification.Last3;
            if (this.IsCanPlayLast2Stage()) return StageClassification.Last2;
            if (this.IsCanPlayLast1Stage()) return StageClassification.Last1;
            if (this.IsCanPlaySecondStage()) return StageClassification.Second;
            if (this.IsCanPlayFirstStage()) return StageClassification.First;
            
            throw new InvalidOperationException();
        }
    }
}
