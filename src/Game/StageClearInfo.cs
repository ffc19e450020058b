/*
 * Serializable per-stage flags: whether the stage was cleared and its secret item obtained.
 */
using System.Runtime.Serialization;

namespace WitchTravel4.Game
{
    [DataContract]
    sealed class StageClearInfo
    {
        [DataMember]
        public bool IsStageClear;
        [DataMember]
        public bool IsGetSecretItem;
    }
}
