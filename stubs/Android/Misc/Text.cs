// Stands in for Mono.Android's Android.Text: the input type flag the entry renderer sets.
using System;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        TextFlagNoSuggestions = 524288,
    }
}
