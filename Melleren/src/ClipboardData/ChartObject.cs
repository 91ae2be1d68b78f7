/*
 * Holds a serializable set of chart entries as an outer object with a public array of nested item
 * records. Each record is a plain bag of strings, a flag, a position number and a raw settings
 * byte blob. Values are stored and returned unchanged, with no validation or logic.
 */
using System;

namespace Melleren.ClipboardData
{
    [Serializable]
    public class ChartObject
    {
        #region Innere Typen

        /// <summary>
        /// The nested type needs its own Serializable mark. Serializing the outer object walks into
        /// Items, and an unmarked element type would make binary serialization throw.
        /// </summary>
        [Serializable]
        public class ChartItem
        {
            private string m_ChartKey;
            private string m_Name;
            private bool m_IsSystem;
            private int m_Position;
            private string m_Category1;
            private string m_Category2;
            private string m_Category3;
            /// <summary>
            /// The property hands out and stores this same array reference without copying. A
            /// caller that edits the returned bytes therefore changes the item itself.
            /// </summary>
            private byte[] m_Settings;
            private string m_Description;
            private string m_Bindings;

            public string ChartKey
            {
                get { return m_ChartKey; }
                set { m_ChartKey = value; }
            }
            public string Name
            {
                get { return m_Name; }
                set { m_Name = value; }
            }
            public bool IsSystem
            {
                get { return m_IsSystem; }
                set { m_IsSystem = value; }
            }
            public int Position
            {
                get { return m_Position; }
                set { m_Position = value; }
            }
            public string Category1
            {
                get { return m_Category1; }
                set { m_Category1 = value; }
            }
            public string Category2
            {
                get { return m_Category2; }
                set { m_Category2 = value; }
            }
            public string Category3
            {
                get { return m_Category3; }
                set { m_Category3 = value; }
            }
            public byte[] Settings
            {
                get { return m_Settings; }
                set { m_Settings = value; }
            }
            public string Description
            {
                get { return m_Description; }
                set { m_Description = value; }
            }
            public string Bindings
            {
                get { return m_Bindings; }
                set { m_Bindings = value; }
            }
        }

        #endregion //Innere Typen

        /// <summary>
        /// Public field with no initializer, so it is null until assigned. Code reading it must
        /// handle both null and an empty array.
        /// </summary>
        public ChartItem[] Items;
    }
}
