using DG.Tweening;
using UnityEngine;

/// <summary>
/// Uses sequences to choreograph multiple actions
/// </summary>
public class Sequences : MonoBehaviour
{
    public Transform target;

    /// <summary>
    /// The X move is inserted last so seq.Duration() already covers the move-and-scale chain, 2
    /// seconds, and spans the whole sequence.
    /// </summary>
    void Start() {
        // Create a sequence
        var seq = DOTween.Sequence();
        // Add a movement tween at the beginning
        seq.Append(target.DOMoveY(2, 1));
        // Also add a rotation tween together with the movement
        seq.Join(target.DORotate(new Vector3(0, 135, 0),1));
        // Then add a scale Tween
        seq.Append(target.DOScaleY(0.2f,1));
        // Insert a relative move tween at the beginning of the sequence, that moves on the X axis and uses the sequence duration
        seq.Insert(0, target.DOMoveX(4, seq.Duration()).SetRelative());

        //Sequence Settings
        seq.SetLoops(4, LoopType.Yoyo);
    }
}
