namespace UIC.UIElemetModels
{
    /// <summary>
    /// A list that BaseListKeyImp moves through: its current item, its size and its item click.
    /// </summary>
    public interface IBaseListKeyImpOwner
    {
        int IBaseListKeyImpOwner_GetCurrentItemIndex();
        int IBaseListKeyImpOwner_GetItemCount();
        void IBaseListKeyImpOwner_SetCurrentItemIndex(int index);
        void IBaseListKeyImpOwner_OnItemClick(int index);
    }
}
