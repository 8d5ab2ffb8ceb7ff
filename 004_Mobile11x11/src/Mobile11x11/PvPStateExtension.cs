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
            PvPState rst = PvPState.Error;


            // Values outside ZERO to THREE fall to Error rather than throwing.
            switch (state)
            {
                case Library11x11.TimeNumber.ZERO:
                    rst = PvPState.PreTimeOut;
                    break;

                case Library11x11.TimeNumber.ONE:
                    rst = PvPState.HalfTimeStart;
                    break;

                case Library11x11.TimeNumber.TWO:
                    rst = PvPState.SecondTimeStart;
                    break;

                case Library11x11.TimeNumber.THREE:
                    rst = PvPState.GameFinished;
                    break;
               
                default:
                    rst = PvPState.Error;
                    break;
            }

            return rst;
        }
    }
}
