/*
 * Event data for a change in a count, tied to an identifier; each value is nullable, so an unset
 * value stays distinct from zero.
 */
using System;

namespace SolviTec.Porudzbine
{
    public class LineCountChangeEventArgs : EventArgs
    {
        public int? Id { get { return _id; } set { this._id = value; } }
        public int? OldCount { get { return _oldCount; } set { this._oldCount = value; } }
        public int? NewCount { get { return _newCount; } set { this._newCount = value; } }
        private int? _id = null;
        private int? _oldCount = null;
        private int? _newCount = null;
        public LineCountChangeEventArgs()
        {
        }
        /// <summary>
        /// Sets only Id and NewCount, so OldCount stays null unless it is assigned later through
        /// its property.
        /// </summary>
        public LineCountChangeEventArgs(int ID, int newCount)
        {
            this._id = ID;
            this._newCount = newCount;
        }
    }
}
