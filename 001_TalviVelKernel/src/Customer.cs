/*
 * Holds one customer's record (names, email, paid flag, trial-day count, a programmer flag and a
 * numeric id) behind plain get/set properties, and writes it to or reads it from a binary stream.
 * Save and Load use one fixed field order, so a record read with Load must have been written by
 * Save. Dispose sets only the three strings to null.
 */
using System;
using System.IO;

namespace TalviVel.Kernel
{
    public sealed class Customer: IDisposable
    {
        #region Private field declarations
        bool       m_Paid           = false;
        int        m_TrialDays      = 0;
        long       m_CustomerId     = 0;
        string     m_FirstName      = String.Empty;
        string     m_LastName       = String.Empty;
        string     m_Email          = String.Empty;
        /// <summary>
        /// Starts true, unlike the paid flag, so a new Customer reads as a programmer until it is
        /// told otherwise.
        /// </summary>
        bool       m_IsProgrammer   = true;
        #endregion

        #region Construction and destruction
        public Customer()                                 // Default constructor.
        {
        }

        /// <summary>
        /// Clears only the strings. After this, Save fails because BinaryWriter.Write(string)
        /// throws on null, while the numbers and flags keep their values.
        /// </summary>
        public void Dispose()
        {
            m_FirstName = null;
            m_LastName  = null;
            m_Email     = null;
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Public properties
        public string FirstName
        {
            get
            {
                return m_FirstName;
            }
            set
            {
                m_FirstName = value;
            }
        }
        public string LastName
        {
            get
            {
                return m_LastName;
            }
            set
            {
                m_LastName = value;
            }
        }
        public string EmailAddress
        {
            get
            {
                return m_Email;
            }
            set
            {
                m_Email = value;
            }
        }
        public bool Paid
        {
            get
            {
                return m_Paid;
            }
            set
            {
                m_Paid = value;
            }
        }
        public int TrialDays
        {
            get
            {
                return m_TrialDays;
            }
            set
            {
                m_TrialDays = value;
            }
        }
        public bool IsProgrammer
        {
            get
            {
                return m_IsProgrammer;
            }
            set
            {
                m_IsProgrammer = value;
            }
        }
        public long CustomerId
        {
            get
            {
                return m_CustomerId;
            }
            set
            {
                m_CustomerId = value;
            }
        }
        #endregion

        #region File support method declarations
        /// <summary>
        /// Writes the fields in a fixed order: three length-prefixed strings, a bool, a 4-byte int,
        /// a bool and an 8-byte long. If any of the three strings was set to null through its
        /// property, the write throws partway, and the earlier fields are already in the stream.
        /// </summary>
        public void Save(BinaryWriter writer)
        {
            writer.Write(m_FirstName);
            writer.Write(m_LastName);
            writer.Write(m_Email);
            writer.Write(m_Paid);
            writer.Write(m_TrialDays);
            writer.Write(m_IsProgrammer);
            writer.Write(m_CustomerId);
        }

        /// <summary>
        /// Reads back in exactly Save's order, so reordering either method alone shifts every later
        /// field. A stream that ends early makes the reader throw after some fields have already
        /// been replaced.
        /// </summary>
        public void Load(BinaryReader reader)
        {
            m_FirstName    = reader.ReadString();
            m_LastName     = reader.ReadString();
            m_Email        = reader.ReadString();
            m_Paid         = reader.ReadBoolean();
            m_TrialDays    = reader.ReadInt32();
            m_IsProgrammer = reader.ReadBoolean();
            m_CustomerId   = reader.ReadInt64();
        }
        #endregion
    }
}
