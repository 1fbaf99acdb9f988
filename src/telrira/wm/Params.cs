/*
 * Shared names of the Animator triggers for moving each way between the L1, L2, L3 and LB states.
 */
using UnityEngine;
using UnityEngine.Animations;

namespace telrira.wm
{
    public struct Params {
        public static string L1L2TR = "L1toL2Trig";
        public static string L2L1TR = "L2toL1Trig";

        public static string L2L3TR = "L2toL3Trig";
        public static string L3L2TR = "L3toL2Trig";

        public static string L3LBTR = "L3toLBTrig";
        public static string LBL3TR = "LBtoL3Trig";

    }

}
