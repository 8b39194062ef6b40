/*
 * Returns the length in seconds of the first controller clip named exactly animName, or -1 when
 * the animator is null or no clip matches.
 */
using System;
using UnityEngine;

public static class AnimatorUtils
{
    public static float GetAnimationClipLenght(this Animator anim, string animName)
    {
        if (anim != null)
        {
            RuntimeAnimatorController ac = anim.runtimeAnimatorController;
            for (int i = 0; i < ac.animationClips.Length; i++)
            {
                if (ac.animationClips[i].name.Equals(animName))
                {
                    return ac.animationClips[i].length;
                }
            }
        }
        return -1;
    }
}
