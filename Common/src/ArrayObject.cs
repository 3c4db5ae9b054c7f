using System;

namespace Common
{
    public class ArrayObject
    {
        /// <summary>
        /// Row index of the first row whose cell in the given column equals value, or -1.
        /// </summary>
        public static int doesContain(string[,] array, int column, string value)
        {
            if (array == null || column < 0 || column >= array.GetLength(1)) return -1;
            for (int row = 0; row < array.GetLength(0); row++)
                if (array[row, column] == value) return row;
            return -1;
        }

        /// <summary>
        /// Copy of the array with the new length: items are kept, new cells are null, extra ones dropped.
        /// </summary>
        public string[] ReDimension(string[] array, int newLength)
        {
            if (array == null) array = new string[0];
            Array.Resize(ref array, newLength);
            return array;
        }
    }
}
