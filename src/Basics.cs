using DG.Tweening;
using UnityEngine;

/// <summary>
/// Puts a few different types of tweens side by side for easy comparison
/// </summary>
public class Basics : MonoBehaviour
{
    /// <summary>
    /// cubeA and cubeB must both be assigned in the inspector; Start dereferences them without a
    /// null check.
    /// </summary>
    public Transform cubeA, cubeB;

    void Start()
    {
        // Init Demigiant.DoTween
        DOTween.Init(false,true,LogBehaviour.ErrorsOnly);

        // Simple tween movement of cubeA to a position
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1,LoopType.Yoyo);

        // Tween that uses a custom getter/setter instead of transform.position
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
