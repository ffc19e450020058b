/*
 * Saves and loads stage progress as a DataContract-serialized file in the working directory. The
 * data is wrapped in a private SaveData object that only the two static methods create.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace WitchTravel4.Game
{
    // 現在、セーブデータの項目がステージ進行による項目しかないため
    // データを分けない
    [DataContract]
    sealed class SaveData
    {
        const string fileName = "save.dat";

        // 保存するデータをメンバ変数にする
        [DataMember]
        StagePlayData stagePlayData;

        private SaveData()
        {
        }



        // 保存・ロード共に1度くらいの場合なら staticでもいいかも

        public static void Save()
        {
            SaveData saveData = new SaveData();

            // FileMode.Create replaces any earlier save file.
            using (FileStream fileStream = new FileStream(fileName, FileMode.Create))
            {
                DataContractSerializer serializer = new DataContractSerializer(saveData.GetType());
                // Captures whatever StagePlayData.Instance holds at the moment of saving.
                saveData.stagePlayData = StagePlayData.Instance;
                serializer.WriteObject(fileStream, saveData);
            }
        }

        public static bool Load()
        {
            // ファイルが存在するかどうか
            if (File.Exists(fileName))
            {
                // データを読み込み、インスタンスを再作成
                using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(SaveData));

                    SaveData saveData = serializer.ReadObject(fileStream) as SaveData;

                    // The loaded object takes the place of the shared StagePlayData instance. The
                    // method returns false only when no save file exists.
                    StagePlayData.Instance = saveData.stagePlayData;
                }
                return true;
            }
            else
            {
                return false;
            }
        }


    }
}
