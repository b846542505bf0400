/*
 * Represents a named trigger on a reader, with a timer value and, optionally, an I/O line. The
 * value 99 in the I/O line field means the trigger has no line. Link checks pass this trigger's
 * name and the other object's name to the owning reader and map only a result of 1 to true. A
 * valid flag set at construction and cleared by Deallocate guards every method, which then throws
 * "Invalid Object".
 */
using System;

namespace com.renvolor.RFIDLibrary
{
    /// <summary>
    /// Trigger Class
    /// </summary>
    [Obsolete("This class is obsolete.No longer support")]
    public class CAENRFIDTrigger
    {
        private String Nome;
        private int time;
        private bool ValidTrigger;
        private CAENRFIDReader MainReader;
        /// <summary>
        /// 99 is the marker for "no I/O line". The timer-only constructor keeps it, so
        /// GetIOLineValue throws for such triggers.
        /// </summary>
        private int IOLine = 99;

        #region CONSTRUCTOR
        protected internal CAENRFIDTrigger(CAENRFIDReader Reader, String nome, int Timer)
        {
            Nome = nome;
            time = Timer;
            MainReader = Reader;
            ValidTrigger = true;
        }

        /// <summary>
        /// A LineIO of 99 is indistinguishable from the marker, so a trigger built with it is still
        /// treated as having no I/O line.
        /// </summary>
        protected internal CAENRFIDTrigger(CAENRFIDReader Reader, String nome, int LineIO, int Timer)
        {
            Nome = nome;
            time = Timer;
            IOLine = LineIO;
            MainReader = Reader;
            ValidTrigger = true;
        }
        #endregion

        #region METHODS

        public int GetIOLineValue()
        {
            if (!ValidTrigger)
            {
                throw new CAENRFIDException("Invalid Object");
            }
            // Any value other than 99, including 0 or a negative number, is returned as the line.
            if (IOLine != 99)
            {
                return IOLine;
            }
            throw new CAENRFIDException("Not IO Trigger");
        }

        /// <summary>
        /// Return the  Trigger name
        /// </summary>
        /// <returns>Trigger name</returns>
        public String GetName()
        {
            if (!ValidTrigger)
            {
                throw new CAENRFIDException("Invalid Object");
            }
            return Nome;
        }

        /// <summary>
        /// Return the timer
        /// </summary>
        /// <returns>Timer</returns>
        public int GetTimerValue()
        {
            if (!ValidTrigger)
            {
                throw new CAENRFIDException("Invalid Object");
            }
            return time;
        }

        /// <summary>
        /// Return if a channel is linked
        /// </summary>
        /// <param name="Channel">Channel</param>
        /// <returns>True if linked, false otherwise</returns>
        public bool IsLinkedToChannel(CAENRFIDChannel Channel)
        {
            if (!ValidTrigger)
            {
                throw new CAENRFIDException("Invalid Object");
            }

            short ret;
            // Channel.GetName() runs inside the try, so a deallocated channel's "Invalid Object"
            // error is caught and rewrapped here together with reader errors.
            try
            {
                ret = MainReader.CheckChannelInTrigger(Nome, Channel.GetName());
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }

            if (ret == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Return if a source is linked
        /// </summary>
        /// <param name="Source">Source</param>
        /// <returns>True if linked, false otherwise</returns>
        public bool IsLinkedToSource(CAENRFIDLogicalSource Source)
        {
            if (!ValidTrigger)
            {
                throw new CAENRFIDException("Invalid Object");
            }

            short ret;
            // A deallocated source's CAENRFIDException is caught and rewrapped here as well; a
            // null Source throws NullReferenceException, which is not caught.
            try
            {
                ret = MainReader.CheckSourceInTrigger(Nome, Source.GetName());
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }

            if (ret == 1)
            {
                return true;
            }

            return false;

        }
        /// <summary>
        /// Only clears the local flag and sends nothing to the reader.
        /// </summary>
        protected internal void Deallocate()
        {
            this.ValidTrigger = false;
        }
        #endregion
    }
}
