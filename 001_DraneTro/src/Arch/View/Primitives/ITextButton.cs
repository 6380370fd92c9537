/*
 * A button described by its label atom, so reactions reading it rerun on change, and its tap
 * action.
 */
using System;
using DraneTro.Async;

namespace DraneTro.Arch.View.Primitives
{
    public interface ITextButton
    {
        IAtom<string> text { get; }
        Action onTap { get; }
    }
}
