using ProgTV;
using UIC.Helpers;

namespace UIC.UIElemetModels
{
    /// <summary>
    /// The key handling of a list: the arrow keys along the list move its current item, OK clicks it.
    /// At either end the list wraps round if it is cyclic; otherwise the key is left unhandled, so
    /// that focus can move on to the next view.
    /// </summary>
    public class BaseListKeyImp
    {
        private readonly IBaseListKeyImpOwner _Owner;
        private readonly bool _Vertical;
        private readonly bool _Cyclic;

        public BaseListKeyImp(IBaseListKeyImpOwner owner, bool vertical, bool cyclic)
        {
            _Owner = owner;
            _Vertical = vertical;
            _Cyclic = cyclic;
        }

        /// <summary>
        /// Returns whether the key was handled. Only key-down events are.
        /// </summary>
        public bool OnKeyPress(UICKeyEventArgs args, int currentIndex, int count)
        {
            if (!args.IsDown || count <= 0)
                return false;

            if (args.Key == EnumID.OK)
            {
                if (currentIndex < 0 || currentIndex >= count)
                    return false;
                _Owner.IBaseListKeyImpOwner_OnItemClick(currentIndex);
                return true;
            }

            int step;
            if (args.Key == (_Vertical ? EnumID.Down : EnumID.Right))
                step = 1;
            else if (args.Key == (_Vertical ? EnumID.Up : EnumID.Left))
                step = -1;
            else
                return false;

            int index = currentIndex + step;
            if (index < 0 || index >= count)
            {
                if (!_Cyclic)
                    return false;
                index = (index + count) % count;
            }
            _Owner.IBaseListKeyImpOwner_SetCurrentItemIndex(index);
            return true;
        }
    }
}
