using System.Collections;

namespace ZenroZa.UI.Input
{
    public class PInputCmdColl : CollectionBase
    {
        public PInputCmd this[int index]
        {
            get { return (PInputCmd)List[index]; }
        }

        public int Add(PInputCmd cmd)
        {
            return List.Add(cmd);
        }
    }
}
