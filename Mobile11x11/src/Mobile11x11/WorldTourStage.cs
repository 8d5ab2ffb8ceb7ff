using System;

namespace Mobile11x11
{
    //в каждой стране - набор раундов, т.е. список раундов
    //тип раунда - определяет переход на следующую стадию
    public class WorldTourStage
    {
        public WorldTourStage() { }
        
        /// <summary>
        /// Both enums hold their default values until they are set after construction.
        /// </summary>
        public eTourStage Stage { get; set; }
        public eWTStageType Type { get; set; }
    }
}
