/*
 * Decides whether one tag read passes the configured filters. Each activated Filter gives one
 * boolean from the EPC, the TID or the RSSI, and the results are combined left to right with AND
 * or OR. dataIsGood clears and refills the two shared lists on every call, so calls on one
 * instance must not overlap.
 */
using System.Collections.Generic;
using BaseUtils;

namespace EasyControllerWin
{
    public class ApplyFilter
    {
        /// <summary>
        /// Holds one result per activated filter, in filter order. Index i lines up with
        /// _is_AND_condition[i].
        /// </summary>
        private List<bool> _condition_res_list;
        /// <summary>
        /// Holds the AND/OR flag of each activated filter. The flag at index 0 is never read,
        /// because the fold starts from the first result.
        /// </summary>
        private List<bool> _is_AND_condition;

        private Filter[] _filter_list;

        public ApplyFilter(Filter[] filter_list)
        {
            _condition_res_list = new List<bool>();
            _is_AND_condition = new List<bool>();

            _filter_list = filter_list;
        }

        public void clear()
        {
            _condition_res_list.Clear();
            _is_AND_condition.Clear();
        }

        public bool dataIsGood(byte[] tid, byte[] epc, short rssi)
        {
            bool res_ok = false;

            clear();

            foreach (Filter filter in _filter_list)
            {
                if (filter.Activated)
                {
                    // FilterColumn[0] selects the EPC and FilterColumn[1] the TID; any other
                    // column is treated as RSSI.
                    if (filter.Column.Equals(Filter.FilterColumn[0]))
                        applyToByteArray(filter, epc);
                    else if (filter.Column.Equals(Filter.FilterColumn[1]))
                        applyToByteArray(filter, tid);
                    else
                    {
                        short rssi_val = short.Parse(filter.Value);

                        // Comparator 0 means greater than and 1 means less than; anything else
                        // means equality.
                        if (filter.Criterion.Equals(Filter.numericFilterComparator[0]))
                            _condition_res_list.Add(rssi > rssi_val);
                        else if (filter.Criterion.Equals(Filter.numericFilterComparator[1]))
                            _condition_res_list.Add(rssi < rssi_val);
                        else
                            _condition_res_list.Add(rssi == rssi_val);
                    }
                    _is_AND_condition.Add(filter.BooleanCondition);
                }
            }

            // With no activated filter, every read passes.
            if (_condition_res_list.Count == 0)
                res_ok = true;
            else
            {
                bool condition_res = _condition_res_list[0];

                // There is no precedence: results fold strictly left to right. For example,
                // results true, false, true with flags AND, OR give (true AND false) OR true =
                // true.
                for (int i = 1; i < _condition_res_list.Count; i++)
                {
                    if (_is_AND_condition[i])
                        condition_res &= _condition_res_list[i];
                    else
                        condition_res |= _condition_res_list[i];
                }

                if (condition_res)
                {
                    res_ok = true;
                }
            }
            return res_ok;
        }

        private void applyToByteArray(Filter filter, byte[] data)
        {
            GUtils.ByteArrayComparableCriteria operand;

            // A criterion that matches none of the first three byte comparators falls back to
            // EQUALS.
            if (filter.Criterion.Equals(Filter.ByteFilterComparator[0]))
                operand = GUtils.ByteArrayComparableCriteria.STARTWITH;
            else if (filter.Criterion.Equals(Filter.ByteFilterComparator[1]))
                operand = GUtils.ByteArrayComparableCriteria.ENDWITH;
            else if (filter.Criterion.Equals(Filter.ByteFilterComparator[2]))
                operand = GUtils.ByteArrayComparableCriteria.CONTAIN;
            else
                operand = GUtils.ByteArrayComparableCriteria.EQUALS;

            // The filter value is converted from hex text to bytes on every call.
            _condition_res_list.Add(GUtils.CompareByteArray(data, GUtils.HexStringToByteArray(filter.Value), operand));
        }
    }
}
