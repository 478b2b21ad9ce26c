/*
 * Callback contract for reporting a new int color stored under a key.
 */
using System;

namespace WordsWithSwag.Util
{
    public interface OnColorChangedListener
    {
        void ColorChanged(String key, int color);
    }
}
