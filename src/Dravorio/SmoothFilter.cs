using System.Collections.Generic;
using System.Linq;
using Launcher.Framework;

namespace Rk.Rubens
{
    /// <summary>
    /// The average of the last values added, so a shown download speed does not jump. Values come
    /// from the download thread and are read on the UI thread.
    /// </summary>
    public class SmoothFilter : IDownloadSpeedHandler
    {
        private readonly int _size;
        private readonly Queue<float> _values = new Queue<float>();

        public SmoothFilter(int size)
        {
            _size = size;
        }

        public void Add(float value)
        {
            lock (_values)
            {
                _values.Enqueue(value);
                if (_values.Count > _size)
                {
                    _values.Dequeue();
                }
            }
        }

        public float Get()
        {
            lock (_values)
            {
                return _values.Count == 0 ? 0 : _values.Average();
            }
        }
    }
}
