/*
 * Holds a single position as a settable TimeSpan and has no behavior of its own.
 */
using System;

namespace Translation.Views.Components.Player
{
    public class SliderDragMessage
    {
        public TimeSpan Position { get; set; }
    }
}
