/*
 * Uses reflection to find a type's public fields that carry a given marker attribute. It returns
 * their FieldInfo objects in the order GetFields gives them.
 */
namespace WitchTravel4.Game
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;

	/// <summary>フィールドにこの属性が付けられているか調べることができます。</summary>
	class MarkerAttribute : Attribute
	{
		public FieldInfo FieldInfo
		{
			get;
			private set;
		}

		/// <summary>指定した型の属性の一覧を取得します</summary>
		public static List<FieldInfo> LoadList<TAtt>(Type targetType) where TAtt : MarkerAttribute
		{
			// 返り値
			var retValue = new List<FieldInfo>();

			// 必要なフィールドは、MarkerAttribute を継承している属性が付けられたフィールド

			// ターゲットのフィールド
			FieldInfo[] fieldLst = targetType.GetFields();
			foreach(FieldInfo fieldInfo in fieldLst)
			{
				// 属性(Att)を取得する。属性はない場合がある。
				var att = (TAtt)Attribute.GetCustomAttribute(fieldInfo, typeof(TAtt));
				// A field without the attribute yields null and is skipped. A type with no such
				// fields gives an empty list, not null.
				if(att != null) retValue.Add(fieldInfo);
			}

			return retValue;
		}
	}
}
