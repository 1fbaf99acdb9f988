/*
 * Static stores shared across scenes: the current world-map state, a stage value that can only
 * rise, the last transition, and the chosen difficulty.
 */
using UnityEngine;
using telrira.wm;

namespace telrira.store
{
    public enum DifficultyLevel
    {
        Easy = 0,
        Medium = 1,
        Hard = 2
    }

    public static class Worldmap
    {
        private static States maxStage = States.LB;

        public static States State { get; set; } = States.L1;
        public static States MaxStage {
            get => maxStage;
            private set {
                // Values equal to or below the current one are ignored, so MaxStage never
                // decreases.
                if (value > maxStage) { maxStage = value; }
            }
        }
        public static Transitions transition = Transitions.S;
    }

    public static class LevelSettings
    {
        public static bool IsInitialized { get; private set; } = false;
        /// <summary>
        /// Stays Medium until InitDifficulty is first called.
        /// </summary>
        public static DifficultyLevel Difficulty { get; private set; } = DifficultyLevel.Medium;

        public static void InitDifficulty (DifficultyLevel level)
        {
            Difficulty = level;
            IsInitialized = true;
        }
    }
}
