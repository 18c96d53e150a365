/*
 * Precomputes integer hashes of Animator parameter names once, so callers can get or set
 * parameters by id instead of hashing a string on every call.
 */
using UnityEngine;

namespace Harmony
{
    public static class AnimatorParameters
    {
        public static readonly int isDead = Animator.StringToHash("isDead");
        public static readonly int isMoving = Animator.StringToHash("isMoving");
        public static readonly int inTheAir = Animator.StringToHash("inTheAir");
        public static readonly int isRunning = Animator.StringToHash("isRunning");
        public static readonly int active = Animator.StringToHash("active");
        public static readonly int isWakingUp = Animator.StringToHash("isWakingUp");
        public static readonly int isClimbing = Animator.StringToHash("isClimbing");
        /// <summary>
        /// Each string must match the controller's parameter name exactly, including case.
        /// </summary>
        public static readonly int activated= Animator.StringToHash("activated");
        public static readonly int isJumping= Animator.StringToHash("isJumping");
    }
}
