/*
 * Keeps rolling read statistics for one reader source and writes them into form labels. Each
 * cycle, setCurrentTagNumber stores that cycle's tag count and time in a 30-slot ring buffer.
 * updateCounters then turns the buffer into acquisitions per second, tags per second and an
 * efficiency percentage. The label updaters show the results. bindLabels must run first, because
 * until then every label field is null.
 */
using System;
using com.renvolor.RFIDLibrary;
using System.Windows.Forms;
using System.Reflection;

namespace EasyControllerWin
{
    class SourceStat
    {
        /// <summary>
        /// Ring buffer size, so the rates cover at most the last 30 samples.
        /// </summary>
        private const int MAX_SAMPLE_NUM = 30;
        /// <summary>
        /// Warm-up length: the first 7 updateCounters calls compute nothing and no label changes.
        /// </summary>
        private const int MIN_SAMPLING_CYCLES = 7;

        private double _acq_speed;
        private double _tag_speed;
        private double _efficiency;
        private int _current_tag_number;
        /// <summary>
        /// Parallel arrays: slot i holds one cycle's tag count and the time it was recorded.
        /// </summary>
        private int[] _n_tag_samples = new int[MAX_SAMPLE_NUM];
        private DateTime[] _tstamp_samples = new DateTime[MAX_SAMPLE_NUM];
        /// <summary>
        /// Next slot to write, which is also the oldest slot once the buffer has wrapped.
        /// </summary>
        private int _current_sample;
        private int _acq_cycles;
        private int _total_tag_counter;

        private Label _lb_AcqPerSec;
        private Label _lb_TagPerSec;
        private Label _lb_TotalTags;
        private Label _lb_Eff;

        public SourceStat() { }

        // Clear all the stats.
        public void clear()
        {
            _acq_speed = 0;
            _tag_speed = 0;
            _efficiency = 0;
            _current_tag_number = 0;
            _n_tag_samples = new int[MAX_SAMPLE_NUM];
            _tstamp_samples = new DateTime[MAX_SAMPLE_NUM];
            _current_sample = 0;
            _acq_cycles = 0;
            _total_tag_counter = 0;
        }

        // Bind the result labels of the given source to this stat object.
        public void bindLabels(int source_number, object binder)
        {
            // Reads private instance fields of the binder by name, so source 2 gives
            // "S2res_AcqSecLabel". A missing field makes GetField return null and GetValue throw.
            _lb_AcqPerSec = (Label)binder.GetType().GetField("S" + source_number.ToString() + "res_AcqSecLabel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(binder);
            _lb_TagPerSec = (Label)binder.GetType().GetField("S" + source_number.ToString() + "res_TagSecLabel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(binder);
            _lb_TotalTags = (Label)binder.GetType().GetField("S" + source_number.ToString() + "res_TotTagsLabel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(binder);
            _lb_Eff = (Label)binder.GetType().GetField("S" + source_number.ToString() + "res_EffLabel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(binder);
        }

        public void incTotalTagCounter()
        {
            _total_tag_counter++;
        }

        public void setCurrentTagNumber(int value)
        {
            _n_tag_samples.SetValue(value, _current_sample);
            _tstamp_samples.SetValue(DateTime.Now, _current_sample);
            _current_tag_number = value;
            // Wraps after slot 29, so the oldest sample is overwritten.
            _current_sample = (_current_sample + 1) % MAX_SAMPLE_NUM;
        }

        // Process speed,eff,... inspection.
        public void updateCounters(int event_counter)
        {
            _acq_cycles++;

            // No rates are computed during warm-up.
            if (_acq_cycles <= MIN_SAMPLING_CYCLES)
            {
                return;
            }

            // Efficiency computation
            double samples_tag_total = 0;
            double max_n_tag_cycle = 0;
            Array.ForEach(_n_tag_samples, sample =>
            {
                samples_tag_total += sample;
                if (max_n_tag_cycle < sample)
                {
                    max_n_tag_cycle = sample;
                }
            });

            // The span starts at the oldest stored timestamp. This is slot 0 before the buffer
            // fills. After 35 samples it is slot 5, which holds sample 6. This holds only if each
            // call follows one setCurrentTagNumber.
            int startidx = _acq_cycles < MAX_SAMPLE_NUM ? 0 : _current_sample;
            TimeSpan cycle_span = DateTime.Now - _tstamp_samples[startidx];
            double actual_sample_number = _acq_cycles < MAX_SAMPLE_NUM ? _acq_cycles : MAX_SAMPLE_NUM;

            // For example, 30 samples over 7.5 s gives 4 acquisitions/s.
            _acq_speed = actual_sample_number / cycle_span.TotalSeconds;
            _tag_speed = samples_tag_total / cycle_span.TotalSeconds;
            // Average tags per cycle compared with the busiest cycle. For example, 20 tags/s at 4
            // acq/s is 5 per cycle, and a max of 10 gives 50%. No tag in any cycle gives 0%.
            _efficiency = max_n_tag_cycle == 0 ? 0 : (_tag_speed / _acq_speed) / max_n_tag_cycle * 100.0;
            // In RCM mode the label shows the raw event counter, and -1 keeps the old text.
            // Otherwise it shows tags per second with two decimals.
            _lb_TagPerSec.Text = ContinuosOptions.ContOpt_RCM ? (event_counter == -1 ? _lb_TagPerSec.Text : event_counter.ToString()) : string.Format("{0:F}", _tag_speed);
        }

        public void updateTotalTagsLabel(int event_counter,CAENRFIDNotify[] event_notify_list)
        {
            if (_acq_cycles > MIN_SAMPLING_CYCLES)
            {
                _lb_TotalTags.Text = ContinuosOptions.ContOpt_RCM ? (event_counter == -1 ? _lb_TotalTags.Text : event_notify_list.Length.ToString()) : _current_tag_number.ToString();
            }
        }

        public void updateLabels()
        {
            // Only outside RCM mode and after warm-up. In RCM mode these labels keep their text.
            if (_acq_cycles > MIN_SAMPLING_CYCLES && (!ContinuosOptions.ContOpt_RCM))
            {
                _lb_AcqPerSec.Text = string.Format("{0:F}", _acq_speed);
                _lb_Eff.Text = string.Format("{0:F}%", _efficiency);
                _lb_TotalTags.Text = _current_tag_number.ToString();
            }
        }
    }
}
