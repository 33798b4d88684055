using UnityEngine;

/// <summary>
/// The level picker's page, from 0 to maxPage - 1.
/// </summary>
public class SelectType1 : MonoBehaviour
{
    public int nowPage;
    public int maxPage = 1;
}
