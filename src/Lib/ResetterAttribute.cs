/*
 * Stores an initial value for each annotated public field and can write it back. LoadList scans a
 * type's public fields, sets each found attribute's FieldInfo and returns those attributes. Reset
 * then assigns Value to that field on the given object. Only LoadList fills FieldInfo here, so
 * Reset depends on LoadList having run first.
 */
namespace WitchTravel4.Game
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;

	/// <summary>スタッフロールで、フィールドを初期値に戻します。</summary>
	class ResetterAttribute : Attribute
	{
		/// <summary>初期値を取得します。</summary>
		public readonly object Value;

		public FieldInfo FieldInfo;

		/// <summary>
		/// 指定した時で初期化します。
		/// </summary>
		/// <param name="value">初期の値</param>
		public ResetterAttribute(object value)
		{
			this.Value = value;
		}

		/// <summary>指定したオブジェクトを初期値に戻します。</summary>
		/// <param name="target">戻したいオブジェクト</param>
		public void Reset(object target)
		{
			// Value must be assignable to the field's type. For a static field the target object
			// is ignored.
			this.FieldInfo.SetValue(target, this.Value);
		}

		/// <summary>指定した型の属性の一覧を取得します</summary>
		public static List<TAtt> LoadList<TAtt>(Type targetType) where TAtt : ResetterAttribute
		{
			// 返り値
			var retValue = new List<TAtt>();

			// 必要なフィールドは、ResetterAttribute を継承している属性が付けられたフィールド

			// ターゲットのフィールド
			FieldInfo[] fieldLst = targetType.GetFields();
			foreach(FieldInfo fieldInfo in fieldLst)
			{
				// 属性(Att)を取得する。属性はない場合がある。
				var att = (TAtt)Attribute.GetCustomAttribute(fieldInfo, typeof(TAtt));
				if(att != null)
				{
					// Each returned attribute carries its own field, so the caller can reset it
					// directly without looking the field up again.
					att.FieldInfo = fieldInfo;
					retValue.Add(att);
				}
			}

			return retValue;
		}
	}
}
