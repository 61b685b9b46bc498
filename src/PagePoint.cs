using UnityEngine;

/// <summary>
/// Page dots: one dot a page, the current one lit.
/// </summary>
public class PagePoint : MonoBehaviour
{
    /// <summary>The dots; those beyond the page count are hidden.</summary>
    public tk2dSprite[] points;
    public Color onColor = Color.white;
    public Color offColor = new Color(1f, 1f, 1f, 0.5f);

    int pageCount;
    int curPage;
    bool isLoop;

    /// <summary>isLoop: past the last page comes the first, and before the first the last.</summary>
    public void Init(int pageCount, int curPage, bool isLoop)
    {
        this.pageCount = pageCount;
        this.isLoop = isLoop;
        SetPage(curPage);
    }

    public void NextPage()
    {
        SetPage(curPage + 1);
    }

    public void PrePage()
    {
        SetPage(curPage - 1);
    }

    void SetPage(int page)
    {
        curPage = isLoop ? (page % pageCount + pageCount) % pageCount : Mathf.Clamp(page, 0, pageCount - 1);
        for (int i = 0; i < points.Length; i++)
        {
            points[i].gameObject.SetActive(i < pageCount);
            points[i].color = i == curPage ? onColor : offColor;
        }
    }
}
