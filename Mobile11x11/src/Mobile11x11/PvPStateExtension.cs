/*
 * Maps Library11x11's TimeNumber match period to PvPState as an extension method: FIRST,
 * SECOND_TIME, EXTRA_TIME and PENALTY_TIME become FIRST_TIME, SECOND_TIME, OVERTIME and PENALTY.
 */
using Library11x11;
using UnityEngine;
using selrizo.pvp;


namespace Mobile11x11
{
    public static class PvPStateExtension
    {

        public static PvPState ToPvPState(this Library11x11.TimeNumber state)
        {
            PvPState rst = PvPState.NONE;


            switch (state)
            {
                case Library11x11.TimeNumber.FIRST:
                    rst = PvPState.FIRST_TIME;
                    break;

                case Library11x11.TimeNumber.SECOND_TIME:
                    rst = PvPState.SECOND_TIME;
                    break;

                case Library11x11.TimeNumber.EXTRA_TIME:
                    rst = PvPState.OVERTIME;
                    break;

                case Library11x11.TimeNumber.PENALTY_TIME:
                    rst = PvPState.PENALTY;
                    break;
               
                // Any other TimeNumber value falls back to NONE, so the method never throws.
                default:
                    rst = PvPState.NONE;
                    break;
            }

            return rst;
        }
    }
}
