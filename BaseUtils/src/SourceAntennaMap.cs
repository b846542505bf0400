/*
 * Keeps a table of source-by-antenna attachment flags and a separate enabled flag per source. Both
 * are sized once in the constructor and start all false, with 4 sources by 4 antennas by default.
 * Attach, remove and update write single cells, and the query methods read them. Any index at or
 * above its size makes these methods return false or null instead of touching the table.
 */
using System.Collections.Generic;

namespace BaseUtils
{
    public class SourceAntennaMap
    {

        /// <summary>
        /// _map[s][a] is true when antenna a is attached to source s, so rows are indexed by
        /// source.
        /// </summary>
        private bool[][] _map;

        private bool[] _source_enabled;

        private int _source_number;

        private int _antenna_number;

        public SourceAntennaMap(int n_source, int n_antenna)
        {
            _source_number = n_source;
            _antenna_number = n_antenna;
            _source_enabled = new bool[n_source];
            _map = new bool[n_source][];
            for (int i = 0; i < _source_number; i++)
            {
                _map[i] = new bool[n_antenna];
                for (int j = 0; j < _antenna_number; j++)
                {
                    _map[i][j] = false;
                }
            }
        }

        public SourceAntennaMap() : this(4, 4)
        {
            //default source and antenna number
        }

        public int sourceNumber()
        {
            return _source_number;
        }

        /// <summary>
        /// An id outside 0 to sourceNumber()-1, including a negative one, is ignored without any
        /// signal to the caller.
        /// </summary>
        public void enableSource(int source_id, bool value)
        {
            if (source_id >= 0 && source_id < _source_number)
            {
                _source_enabled[source_id] = value;
            }
        }

        public bool isSourceEnabled(int source_id)
        {
            return (source_id >= 0 && source_id < _source_number) && _source_enabled[source_id];
        }

        /// <summary>
        /// attach the specified antenna to the specified source
        /// </summary>
        public bool attachAntennaToSource(int source_id, int ant_id)
        {
            if (notValidIndex(source_id, ant_id))
            {
                return false;
            }
            _map[source_id][ant_id] = true;
            return true;
        }

        public bool removeAntennaFromSource(int source_id, int ant_id)
        {
            if (notValidIndex(source_id, ant_id))
            {
                return false;
            }
            _map[source_id][ant_id] = false;
            return true;
        }

        /// <summary>
        /// Dispatches to attach or remove, so the return value comes from their index check.
        /// </summary>
        public bool updateAntennaSourceStatus(int source_id, int ant_id, bool attached)
        {
            if (!attached)
            {
                return removeAntennaFromSource(source_id, ant_id);
            }
            return attachAntennaToSource(source_id, ant_id);
        }


        public bool isAntennaAttachedToSource(int source_id, int ant_id)
        {
            if (notValidIndex(source_id, ant_id))
            {
                return false;
            }
            return _map[source_id][ant_id];
        }

        /// <summary>
        /// returns an array containing the indexes of all the antennas that are asottiated to the specified source, starting from 0
        /// </summary>
        public int[] getAntennaIdListForSource(int source_id)
        {
            // Only the source is checked, using antenna 0. A source id at or above the count
            // returns null, and a valid source with nothing attached returns an empty array.
            // Example: with antennas 0 and 2 attached to source 1, the result is {0, 2}.
            if (notValidIndex(source_id, 0))
            {
                return null;
            }
            var result = new List<int>();
            for (int i = 0; i < _antenna_number; i++)
            {
                if (_map[source_id][i])
                {
                    result.Add(i);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// True when either index is at or above its size. Methods that receive true return false
        /// or null.
        /// </summary>
        private bool notValidIndex(int source_id, int ant_id)
        {
            return source_id >= _source_number || ant_id >= _antenna_number;
        }

    }
}
