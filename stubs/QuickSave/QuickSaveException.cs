// Stand-in for the QuickSave package: the error thrown when a root or key cannot be read.
using System;

namespace CI.QuickSave
{
    public class QuickSaveException : Exception
    {
        public QuickSaveException(string message)
            : base(message)
        {
        }

        public QuickSaveException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
