/*
 * Loads every image listed in BitmapResourceList once, at type initialization, into a shared
 * dictionary. Each frozen PNG is paired with a display size taken from attributes on its enum
 * member. BitmapResourceListEx reads the path and size attributes through ValueAttribute.LoadDict,
 * and the resource constructor uses both of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace WitchTravel4.Game.Resource
{
    /// <summary>
    /// 画像を含めた画像リソースです
    /// </summary>
    sealed class BitmapResource
    {
        /// <summary>
        /// Filled by a static initializer, so the first access to this class reads every file, and
        /// any missing file or missing attribute throws during that initialization.
        /// </summary>
        public readonly static Dictionary<BitmapResourceList, BitmapResource> Dict = CreateDict();

        public readonly BitmapImage Image;
        /// <summary>
        /// Width and Height come from BitmapResourceSizeAttribute, not from the pixel size of the
        /// loaded image.
        /// </summary>
        public readonly double Width;
        public readonly double Height;

        private static Dictionary<BitmapResourceList, BitmapResource> CreateDict()
        {
            var dict = new Dictionary<BitmapResourceList, BitmapResource>();

            foreach (BitmapResourceList resource in Enum.GetValues(typeof(BitmapResourceList)))
            {
                dict.Add(resource, new BitmapResource(resource, resource.GetPath()));
            }
            return dict;
        }

        public Size Size 
        {
            get
            {
                return new Size(this.Width, this.Height);
            }
        }

        private BitmapResource(BitmapResourceList resource, string name)
        {
            // The path is relative to the working directory: the image folder, then the name from
            // the path attribute, then .png.
            var path = "リソース/画像/" + name + ".png";

            using (var file = File.OpenRead(path))
            {
                var image = new BitmapImage();

                image.BeginInit();
                // OnLoad reads the whole stream during EndInit, which is needed because the using
                // block closes the file right after.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = file;
                image.EndInit();
                // Freezing makes the image read-only, so one instance can be shared by every
                // content that draws it, even across threads.
                image.Freeze();

                this.Image = image;
                this.Width = resource.GetSize().Width;
                this.Height = resource.GetSize().Height;
            }
        }
    }

    sealed class BitmapResourcePathAttribute : ValueAttribute
    {
        public BitmapResourcePathAttribute(string path)
            : base(path)
        { }
    }
    sealed class BitmapResourceSizeAttribute : ValueAttribute
    {
        public BitmapResourceSizeAttribute(int width, int height)
            : base(width, height)
        { }
    }

    static class BitmapResourceListEx
    {
        static Dictionary<BitmapResourceList, string> path = ValueAttribute.LoadDict<BitmapResourceList, BitmapResourcePathAttribute, string>();
        static Dictionary<BitmapResourceList, Tuple<int, int>> size =
            ValueAttribute.LoadDict<BitmapResourceList, BitmapResourceSizeAttribute, int, int>();

        /// <summary>
        /// パス情報を問い合わせます
        /// </summary>
        /// <param name="resource"></param>
        /// <returns></returns>
        public static string GetPath(this BitmapResourceList resource)
        {
            return path[resource];
        }

        /// <summary>
        /// 画像のサイズを問い合わせます
        /// </summary>
        /// <param name="resource"></param>
        /// <returns></returns>
        public static Size GetSize(this BitmapResourceList resource)
        {
            var tuple = size[resource];
            return new Size(tuple.Item1, tuple.Item2);
        }

        /// <summary>
        /// Casts the id to StageList and picks the map chip image for that stage; MaidStage uses
        /// MapChip0.
        /// </summary>
        public static BitmapResource GetMapChip(int mapChipId)
        {
            var dict = BitmapResource.Dict;

            switch ((StageList)mapChipId)
            {
                case StageList.MaidStage:
                    return dict[BitmapResourceList.MapChip0];
                default:
                    throw new NotImplementedException();
            }
        }
    }
}
