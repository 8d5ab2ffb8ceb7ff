using Library11x11;
using UnityEngine;
using selrizo.pvp;


namespace Mobile11x11
{
    /// <summary>
    /// Maps the engine's half counter onto the online-match state machine.
    /// </summary>
    public static class PvPStateExtension
    {

        public static PvPState ToPvPState(this Library11x11.TimeNumber state)
        {
            PvPState rst = PvPState.NONE;


            // Values outside ZERO to THREE fall to Error rather than throwing.
            switch (state)
            {
                case Library11x11.TimeNumber.ZERO:
                    rst = PvPState.FIRST_TIME;
                    break;

                case Library11x11.TimeNumber.ONE:
                    rst = PvPState.SECOND_TIME;
                    break;

                case Library11x11.TimeNumber.TWO:
                    rst = PvPState.OVERTIME;
                    break;

                case Library11x11.TimeNumber.THREE:
                    rst = PvPState.PENALTY;
                    break;
               
                default:
                    rst = PvPState.NONE;
                    break;
            }

            return rst;
        }
    }
}
