/*
 * Builds a random byte-substitution table and its inverse when the object is created. It then
 * rewrites byte arrays in place through one table and restores them through the other. Both tables
 * stay fixed for the object's lifetime, so only the same instance that transformed the data can
 * restore it. Dispose zeroes both tables.
 */
using System;
using TalviVel.Common;

namespace TalviVel.Kernel
{
    internal sealed class DataTransformer: IDisposable
    {
        #region Private field declarations
        /// <summary>
        /// m_Transform maps each byte value to its substitute and m_Restore is the inverse: if
        /// m_Transform[a] is b, then m_Restore[b] is a.
        /// </summary>
        byte[] m_Transform = null;
        byte[] m_Restore   = null;
        #endregion

        #region Construction and destruction
        public DataTransformer()                          // Default constructor.
        {
            InitializeTransformationMatrix();
        }

        public void Dispose()
        {
            if (m_Transform != null)
            {
                Array.Clear(m_Transform, 0, 256);
            }
            if (m_Restore != null)
            {
                Array.Clear(m_Restore, 0, 256);
            }
            m_Transform = null;
            m_Restore   = null;
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Data transform method declarations
        /// <summary>
        /// Replaces every byte with its table entry in place, because the array itself is modified.
        /// An empty array is left as it is; a null one throws on Length.
        /// </summary>
        public void TransformData(ref byte[] originalData)
        {
            int  i                             = 0;
            int  nLength                       = 0;
            byte transformByte                 = 0;
            byte keyByte                       = 0;

            nLength = originalData.Length;
            for (i = 0; i < nLength; i++)
            {
                keyByte       = originalData[i];
                transformByte = m_Transform[keyByte];
                originalData[i] = transformByte;
            }
        }

        /// <summary>
        /// Undoes TransformData with the inverse table. For example, if 0x41 was turned into 0x9C,
        /// then 0x9C comes back as 0x41.
        /// </summary>
        public void RestoreData(ref byte[] originalData)
        {
            int  i                             = 0;
            int  nLength                       = 0;
            byte restoreByte                   = 0;
            byte keyByte                       = 0;

            nLength = originalData.Length;
            for (i = 0; i < nLength; i++)
            {
                keyByte     = originalData[i];
                restoreByte = m_Restore[keyByte];
                originalData[i] = restoreByte;
            }
        }

        /// <summary>
        /// Draws the table values without repeats from a shrinking list of 0 to 255. Each pass
        /// picks one remaining value, assigns it to the next position i, records the inverse pair
        /// and removes the value. The loop runs until the list is empty, relying on Remove(index)
        /// to shrink Count by one each pass.
        /// </summary>
        private void InitializeTransformationMatrix()
        {
            Random             random   = null;
            int                index    = 0;
            int                i        = 0;
            IntegerCollection  selector = null;

            random = new Random(Environment.TickCount);
            selector = new IntegerCollection(256, 0);
            for (i = 0; i < 256; i++)
            {
                selector[i] = i;
            }
            i = 0;
            m_Transform = new byte[256];
            m_Restore   = new byte[256];
            do
            {
                index = random.Next(selector.Count - 1);
                m_Transform[i] = (byte)selector[index];
                m_Restore[selector[index]] = (byte)i;
                selector.Remove(index);
                i++;
            }
            while (selector.Count > 0);
            selector.Dispose();
            selector = null;
            random   = null;
        }
        #endregion
    }
}
