/*
 * Base attribute that stores its constructor arguments, plus reflection helpers that turn
 * attributes on enum members into lookup dictionaries. LoadDict scans every public field of the
 * key type and keeps those that carry the requested attribute. It maps each field's value to the
 * attribute's first one or two stored arguments. The derived attributes fix the argument order
 * each lookup expects, and StageSecretItemEx uses the base type itself to read item names.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace WitchTravel4.Game
{
    class ValueAttribute : Attribute
    {
        public readonly object[] Values;
        
        /// <summary>
        /// TKey型のstatic領域にあるフィールドを辞書型へ登録します。
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TAtt"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <returns></returns>
        public static Dictionary<TKey, TValue> LoadDict<TKey, TAtt, TValue>()
            where TAtt : ValueAttribute
        {
            var dict = new Dictionary<TKey, TValue>();

            // For an enum this also returns the instance field that holds the underlying value,
            // which carries no attribute and is skipped.
            var fields = typeof(TKey).GetFields();
            foreach (var field in fields)
            {
                // GetCustomAttribute also matches subclasses of TAtt and throws
                // AmbiguousMatchException if a field carries more than one match; with TAtt as
                // ValueAttribute, any derived attribute is read too.
                var att = (TAtt)Attribute.GetCustomAttribute(field, typeof(TAtt));
                if (att != null)
                {
                    // The argument to GetValue is ignored for static fields; two members with the
                    // same value, or a stored argument of the wrong type, make this line throw.
                    dict.Add((TKey)field.GetValue(default(TKey)), (TValue)att.Values[0]);
                }
            }
            return dict;
        }
        /// <summary>
        /// Staticなフィールドを２つの値を持つ辞書型へ登録します。
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TAtt"></typeparam>
        /// <typeparam name="TValue1"></typeparam>
        /// <typeparam name="TValue2"></typeparam>
        /// <returns></returns>
        public static Dictionary<TKey, Tuple<TValue1, TValue2>> LoadDict<TKey, TAtt, TValue1, TValue2>()
            where TAtt : ValueAttribute
        {
            var dict = new Dictionary<TKey, Tuple<TValue1, TValue2>>();

            var fields = typeof(TKey).GetFields();
            foreach (var field in fields)
            {
                var att = (TAtt)Attribute.GetCustomAttribute(field, typeof(TAtt));
                if (att != null)
                {
                    // Reads the first two stored arguments; StageDataAttribute always supplies
                    // two, because its one-argument form adds StageSecretItem.Not.
                    dict.Add((TKey)field.GetValue(default(TKey)), Tuple.Create((TValue1)att.Values[0], (TValue2)att.Values[1]));
                }
            }
           return dict;
        }

        public ValueAttribute(params object[] values)
        {
            this.Values = values;
        }
    }

    sealed class StageDataAttribute : ValueAttribute
    {
        public StageDataAttribute(string stageName, StageSecretItem secretItem)
            : base(stageName, secretItem)
        { }
        public StageDataAttribute(string stageName)
            : this(stageName, StageSecretItem.Not)
        { }
    }

    sealed class StageClassificationAttribute : ValueAttribute
    {
        public StageClassificationAttribute(StageClassification classification)
            : base(classification)
        { }
    }

    sealed class StageSelectImageAttribute : ValueAttribute
    {
        public StageSelectImageAttribute(Resource.BitmapResourceList resource)
            : base(resource)
        { }
    }

    static class StageSecretItemEx
    {
        static Dictionary<StageSecretItem, string> name = ValueAttribute.LoadDict<StageSecretItem, ValueAttribute, string>();

        /// <summary>
        /// アイテム名を取得します。
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string GetName(this StageSecretItem item)
        {
            return name[item];
        }
    }
}
