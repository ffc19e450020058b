/*
 * Turns keyboard down and up notifications into a per-frame press state for each game input key.
 * The bind table, loaded from attribute values on UseKey, maps each input key to a keyboard key.
 * KeyChange only records a held flag, and StartCheck, called at the start of each frame, advances
 * State from that flag, so State changes only when StartCheck runs and not when events arrive.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace WitchTravel4.Game {
    /// <summary>
    /// キーボードの入力を、フレームごとの入力キーの押され状態にします。
    /// </summary>
    static class KeyEventRunner {
        /// <summary>
        /// 入力キーに割り当てたキーボードのキー
        /// </summary>
        static readonly Dictionary<UseKey, Key> bind = ValueAttribute.LoadDict<UseKey, ValueAttribute, Key>();

        /// <summary>
        /// 入力キーごとの押され状態
        /// </summary>
        public static readonly Dictionary<UseKey, KeyEvent> Keys = CreateKeys();

        /// <summary>
        /// One KeyEvent per entry in bind, so an input key with no binding has no entry here and
        /// indexing Keys with it throws KeyNotFoundException.
        /// </summary>
        static Dictionary<UseKey, KeyEvent> CreateKeys() {
            var keys = new Dictionary<UseKey, KeyEvent>();
            foreach (var useKey in bind.Keys) keys.Add(useKey, new KeyEvent());
            return keys;
        }

        /// <summary>
        /// キーボードのキーが押された、または離された時に呼ばれます。
        /// </summary>
        /// <param name="key">キーボードのキー</param>
        /// <param name="isDown">押された時は true</param>
        public static void KeyChange(Key key, bool isDown) {
            // Every binding is scanned, so if several input keys share one keyboard key all of
            // them are updated, and an unbound key changes nothing.
            foreach (var pair in bind) {
                if (pair.Value == key) Keys[pair.Key].isHeld = isDown;
            }
        }

        /// <summary>
        /// 1 つの入力キーの押され状態
        /// </summary>
        public sealed class KeyEvent {
            // キーボードのキーが押されたままかどうか
            internal bool isHeld;

            /// <summary>
            /// このフレームの押され状態
            /// </summary>
            public KeyPressState State { get; private set; }

            /// <summary>
            /// 押されているかどうか
            /// </summary>
            public bool IsKeyDown() { return State != KeyPressState.NoPress; }

            /// <summary>
            /// 押されていないかどうか
            /// </summary>
            public bool IsKeyUp() { return State == KeyPressState.NoPress; }

            /// <summary>
            /// フレームの初めに呼び、押され状態を進めます。
            /// </summary>
            public void StartCheck() {
                // Example: held across three StartCheck calls gives StartPress, Pressing,
                // Pressing, and after release the next call gives NoPress; a press and release
                // between two calls is never seen.
                if (!isHeld) State = KeyPressState.NoPress;
                else if (State == KeyPressState.NoPress) State = KeyPressState.StartPress;
                else State = KeyPressState.Pressing;
            }
        }
    }
}
