/*
 * Event data that carries nothing beyond EventArgs.
 */
using System;

namespace MControls.CGItemWrappers.Interfaces
{
    public class ItemChangedArgs : EventArgs
    {
    }
}
