/*
 * Represents a named channel on a reader and forwards all of its work to the owning
 * CAENRFIDReader, passing the channel's name together with a trigger's or source's name. A valid
 * flag is set when the channel is built and cleared by Deallocate. After that, every method except
 * GetChannelStatus throws "Invalid Object" before it reaches the reader. A CAENRFIDException
 * raised during a reader call is caught and rethrown as a new CAENRFIDException built from the
 * caught one's text. The short values returned by the reader's check calls become bool, and only 1
 * counts as true.
 */
using System;

namespace com.renvolor.RFIDLibrary
{
    /// <summary>
    /// Channel Class
    /// </summary>
    [Obsolete("This class is obsolete.No longer support.")]
    public class CAENRFIDChannel
    {
        /// <summary>
        /// Name passed as the first argument of every reader call this class makes, and returned by
        /// GetName.
        /// </summary>
        private String Nome;
        private String Host;
        private int Port;
        private CAENRFIDReader MainReader;
        /// <summary>
        /// Set to true by both constructors and to false only by Deallocate, with no way back to
        /// true in this class.
        /// </summary>
        private bool ValidChannel;
        private CAENRFIDChannelReservedType CType;
        private int MaxSize;

        #region CONSTRUCTOR
        /// <summary>
        /// Builds a standard channel bound to a host and port, with the type fixed to
        /// StandardChannel and the buffer size to 0. Being protected internal, it can only be
        /// called from this assembly or from a subclass.
        /// </summary>
        protected internal CAENRFIDChannel(CAENRFIDReader Reader, String nome, String host, int port)
        {
            Nome = nome;
            Host = host;
            Port = port;
            MainReader = Reader;
            ValidChannel = true;
            CType = CAENRFIDChannelReservedType.StandardChannel;
            MaxSize = 0;
        }

        /// <summary>
        /// Builds a reserved channel with no network endpoint: the host is an empty string, the
        /// port is 0, and the caller supplies the type and maximum buffer size.
        /// </summary>
        protected internal CAENRFIDChannel(CAENRFIDReader Reader, String nome, CAENRFIDChannelReservedType Type, int MaxBufferSize)
        {
            Nome = nome;
            Host = "";
            Port = 0;
            CType = Type;
            MaxSize = MaxBufferSize;
            MainReader = Reader;
            ValidChannel = true;
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Add a trigger
        /// </summary>
        /// <param name="trigger">The trigger</param>
        public void AddTrigger(CAENRFIDTrigger trigger)
        {
            //Check validation
            if (!ValidChannel)
            {
                throw new CAENRFIDException("Invalid Object");
            }
            // trigger.GetName() runs inside the try, so a deallocated trigger's "Invalid Object"
            // error is caught and rewrapped here like a reader error; a null trigger raises
            // NullReferenceException, which is not caught.
            try
            {
                MainReader.AddNotifyTrigger(Nome, trigger.GetName());
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
        }


        /// <summary>
        /// Remove a trigger
        /// </summary>
        /// <param name="trigger">The trigger</param>
        public void RemoveTrigger(CAENRFIDTrigger trigger)
        {
            //Check validation
            if (!ValidChannel)
            {
                throw new CAENRFIDException("Invalid Object");
            }

            try
            {
                MainReader.RemoveNotifyTrigger(Nome, trigger.GetName());
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
        }

        /// <summary>
        /// Add a source
        /// </summary>
        /// <param name="source">The source</param>
        public void AddSource(CAENRFIDLogicalSource source)
        {
            //Check Validation
            if (!ValidChannel)
            {
                throw new CAENRFIDException("Invalid Object");
            }

            // A null source raises NullReferenceException, which passes through uncaught, because
            // only CAENRFIDException is handled.
            try
            {
                MainReader.AddSourceToChannel(Nome, source.GetName());
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
        }

        /// <summary>
        /// Remove a source
        /// </summary>
        /// <param name="source">The source</param>
        public void RemoveSource(CAENRFIDLogicalSource source)
        {
            //Check validation
            if (!ValidChannel)
            {
                throw new CAENRFIDException("Invalid Object");
            }

            try
            {
                MainReader.RemoveSourceFromChannel(Nome, source.GetName());
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
        }

        /// <summary>
        /// Check if a source is linked
        /// </summary>
        /// <param name="Source">The source</param>
        /// <returns>True is linked, false otherwise</returns>
        public bool IsSourcePresent(CAENRFIDLogicalSource Source)
        {
            //Check Validation
            if (!ValidChannel)
            {
                throw new CAENRFIDException("Invalid Object");
            }

            short ret;
            try
            {
                ret = MainReader.CheckSourceInChannel(Nome, Source.GetName());
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
            // The reader reports membership as a short: 1 gives true, and 0 or any other value,
            // negative included, gives false.
            if (ret == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check if a trigger is linked
        /// </summary>
        /// <param name="Trigger">The trigger</param>
        /// <returns>True is linked, false otherwise</returns>
        public bool IsTriggerPresent(CAENRFIDTrigger Trigger)
        {
            //Check Validation
            if (!ValidChannel)
            {
                throw new CAENRFIDException("Invalid Object");
            }

            short ret;
            try
            {
                ret = MainReader.CheckTriggerInChannel(Nome, Trigger.GetName());
            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }

            // Same mapping as IsSourcePresent: only a reader result of 1 means the trigger is
            // linked.
            if (ret == 1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Return the Channel Name
        /// </summary>
        /// <returns>Channel Name</returns>
        public String GetName()
        {
            if (!ValidChannel)
            {
                throw new CAENRFIDException("Invalid Object");
            }
            return Nome;
        }

        /// <summary>
        /// Return the Channel Type
        /// </summary>
        /// <returns>Channel Type</returns>
        public CAENRFIDChannelReservedType GetChannelType()
        {
            if (!ValidChannel)
            {
                throw new CAENRFIDException("Invalid Object");
            }
            return CType;
        }

        /// <summary>
        /// Return the status of the Channel
        /// </summary>
        /// <returns>Channel status</returns>
        public bool GetChannelStatus()
        {
            // Unlike the other methods this one does not test the valid flag, so it still asks the
            // reader after Deallocate; 1 maps to true and anything else to false.
            try
            {
                short ret = MainReader.GetChannelStatus(Nome);
                if (ret == 1)
                {
                    return true;
                }

                return false;

            }
            catch (CAENRFIDException e)
            {
                throw new CAENRFIDException(e.ToString());
            }
        }
        /// <summary>
        /// Only clears the local flag; it makes no reader call, so whatever the reader holds for
        /// this channel name is not changed by this method.
        /// </summary>
        protected internal void Deallocate()
        {
            this.ValidChannel = false;
        }
        #endregion
    }
}
