/*
 * Common data of a function entry. The id is fixed at construction, the type is settable, and the
 * visible and enabled flags both default to true. Setting PrintVariable to any non-null value
 * makes IsPrintable true.
 */
using System;

namespace SELBERO.DTM.Functions
{
    public abstract class BaseFunction
    {
        public bool IsVisible { get; set; } = true;

        public bool IsEnabled { get; set; } = true;

        public BaseFunction(int functionid)
        {
            FunctionId = functionid;
        }

        public enumFunctionType FunctionType { get; set; }

        public bool IsPrintable
        {
            get
            {
                return (PrintVariable != null);
            }
        }

        public int FunctionId { get; private set; }

        public Enum PrintVariable { get; set; }
    }
}
