/*
 * Combinable bit flags, one bit per option, plus preset combinations of them.
 */
using System;

namespace Tortetia.TG.Utility.Attributes.List {
    [Flags]
    public enum ListEditOption {

        None = 0,
        ListSize = 1 << 0,
        ListLabel = 1 << 1,
        ElementLabels = 1 << 2,
        Buttons = 1 << 3,
        FewButtons = 1 << 4,
        Default = ListSize | ListLabel | ElementLabels,
        NoElementLabels = ListSize | ListLabel,
        /// <summary>
        /// All equals 15 and leaves out FewButtons, which is 16.
        /// </summary>
        All = ListSize | ListLabel | ElementLabels | Buttons
    }

}
