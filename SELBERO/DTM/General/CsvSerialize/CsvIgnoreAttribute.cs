/*
 * A marker attribute with no members, so only its presence on a target carries meaning.
 */
using System;

namespace SELBERO.DTM.General.CsvSerialize
{
    public class CsvIgnoreAttribute : Attribute
    {
    }
}
