/*
 * An exception for a missing file that keeps the file's name in both its message and the readonly
 * Filename field.
 */
using System;

namespace SELBERO.DTM.Exceptions
{
    /// <summary>
    ///  ExceptionFileNotFound
    /// </summary>
    public class ExceptionFileNotFound : Exception
    {
        public readonly string Filename = "";
        public ExceptionFileNotFound(string filename)
            : base("File <" + filename + "> not found.")
        {
            this.Filename = filename;
        }
    }
}
