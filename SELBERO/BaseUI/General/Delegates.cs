/*
 * Generic two- and three-argument void delegates, plus a flags enum of ellipsis positions.
 */
using System;

namespace SELBERO.BaseUI.General
{
    public delegate void Action<T1, T2>(T1 obj1, T2 obj2);
    public delegate void Action<T1, T2, T3>(T1 obj1, T2 obj2, T3 obj3);

    [Flags]
    public enum EllipsisFormat
    {
        None = 0,
        End = 1,
        Begin = 2,
        /// <summary>
        /// Middle is 3, which sets the same bits as End and Begin together.
        /// </summary>
        Middle = 3,
        FilePath = 4,
        NeverBreakWord = 8
    }
}
