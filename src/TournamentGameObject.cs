/*
 * DataObject base whose virtual defaults report no existing object and category 0.
 */
using UnityEngine;

public class TournamentGameObject : DataObject
{
    #region virtual functions
    public virtual bool exist()
    {
        return false;
    }

    public virtual int getCategoryId()
    {
        return 0;
    }
    #endregion
}
