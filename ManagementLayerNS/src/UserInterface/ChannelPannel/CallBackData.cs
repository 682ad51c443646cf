/*
 * Packages a channel-panel callback payload, either a SelectionInfo or a MyPoints, and sets
 * TypeOfInfo to say which one was filled; the other property is left null.
 */
using System.Windows.Forms;
using InterfaceFactoryNS.CommonTypes;

namespace ManagementLayerNS.UserInterface.ChannelPannel
{
    public class CallBackData
    {
        public MyPoints MyPoints { get; set; }
        public SelectionInfo SelectionInfo { get; set; }
        public TypeOfInfoE TypeOfInfo { get; set; }
        public ECorderSpeed Speed { get; set; }
        /// <summary>
        /// Neither constructor sets MouseDown, so code that wants it must assign TypeOfInfo after
        /// construction.
        /// </summary>
        public enum TypeOfInfoE
        {
            PointsE,
            SelectionE,
            MouseDown
        }

        public CallBackData(SelectionInfo selectionInfo)
        {
            SelectionInfo = selectionInfo;
            TypeOfInfo = TypeOfInfoE.SelectionE;
            Speed = null;
        }
        public CallBackData(MyPoints myPoints)
        {
            TypeOfInfo = TypeOfInfoE.PointsE;
            MyPoints = myPoints;
        }
    }
}
