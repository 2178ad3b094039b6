/*
 * Sub-header template holding references to two player objects, P1 and P2.
 */
using UnityEngine;

public class UISubHeaderRowscore : UITemplate
{
    public GameObject P1;
    public GameObject P2;
}
