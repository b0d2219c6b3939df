/*
 * Event arguments carrying one read-only value of any type, fixed at construction.
 */
using CWBaseDefinitions;
using System;


namespace SELBERO.DTM.General
{
    public class BaseEventArgs<TValue> : EventArgs
    {
        public readonly TValue Value;

        public BaseEventArgs(TValue value)
        {
            this.Value = value;
        }
    }
}
