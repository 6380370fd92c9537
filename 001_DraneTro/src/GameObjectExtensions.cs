/*
 * Starts tweens on a GameObject, optionally cancelling the tween held in a caller's ref field
 * first and storing the new one there. The Future variants wrap the tween in a sequence and
 * complete a single Future both when it finishes and when it is cancelled, so a caller awaiting it
 * can't tell the two apart.
 */
using DraneTro.Async;
using DraneTro.Tweens;
using UnityEngine;

namespace DraneTro
{
    public static class GameObjectExtensions
    {
        public static Future StartTweenAsFuture(this GameObject go, TweenBase tween, TweenStartMode startMode = TweenStartMode.ResetIfShown)
        {
            var seq = Tween.sequence(tween);
            var completer = new Completer();
            seq.externComplete = () => completer.Complete();
            seq.externCancel = () => completer.Complete();
            go.StartTween(seq, startMode);
            return completer.future;
        }

        public static Future StartTweenAsFuture(this GameObject go, TweenBase tween, ref TweenBase currentTween,
            TweenStartMode startMode = TweenStartMode.ResetIfShown)
        {
            // The tracked tween is cancelled before it is replaced, so only one tween per field
            // keeps running.
            if (currentTween != null)
                currentTween.Cancel();
            var seq = Tween.sequence(tween);
            // Stores the wrapping sequence rather than the inner tween, so the next call cancels
            // the whole sequence.
            currentTween = seq;
            var completer = new Completer();
            seq.externComplete = () => completer.Complete();
            seq.externCancel = () => completer.Complete();
            go.StartTween(seq, startMode);
            return completer.future;
        }
        
        public static void StartTween(this GameObject go, TweenBase tween, ref TweenBase currentTween, TweenStartMode startMode = TweenStartMode.ResetIfShown)
        {
            if (currentTween != null)
                currentTween.Cancel();
            currentTween = tween;
            go.StartTween(tween, startMode);
        }
    }

}
