/*
 * Singleton that plays one looping background track at a time from numbered MP3 files, and does
 * nothing at all when BGM is disabled in the config.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace WitchTravel4.Game.Resource
{
    sealed class BGMPlayer
    {
        public static readonly BGMPlayer Instance = new BGMPlayer();

        static string GetFilePath(int bgmNum)
        {
            return "リソース/bgm/" + bgmNum.ToString() + ".mp3";
        }

        readonly MediaPlayer player;
        int? nowBGM;
        
        private BGMPlayer()
        {
            if (ConfigData.Instance.IsBGMPlay)
            {
                this.player = new MediaPlayer();
                // Loops the track: when it reaches the end, playback rewinds to zero and starts
                // again.
                this.player.MediaEnded += (sender, e) =>
                    {
                        this.player.Position = TimeSpan.Zero;
                        this.player.Play();
                    };
            }
        }

        public void Play(int bgmNum)
        {
            this.Play((BGMList)bgmNum);
        }
        public void Play(BGMList bgmList)
        {
            if (ConfigData.Instance.IsBGMPlay)
            {
                int bgmListId = (int)bgmList;
                string path = GetFilePath(bgmListId);

                // A number that matches no BGMList member, such as an int passed to Play(int),
                // throws ArgumentException.
                if (Enum.IsDefined(typeof(BGMList), bgmListId))
                {
                    // Asking for the track that is already playing leaves it running instead of
                    // restarting it, so scenes can call Play on entry without a restart.
                    if (this.nowBGM != bgmListId || this.nowBGM == null)
                    {
                        this.nowBGM = bgmListId;
                        this.player.Open(new Uri(path, UriKind.Relative));
                        this.player.Play();
                    }
                }
                else
                {
                    throw new ArgumentException("そのBGM番号は無効です");
                }
            }
        }

        public void Stop()
        {
            if (ConfigData.Instance.IsBGMPlay)
            {
                // Clearing nowBGM lets the next Play of the same number reopen and restart it.
                this.nowBGM = null;
                this.player.Stop();
            }
        }
    }
}
