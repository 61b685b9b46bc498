using UnityEngine;

/// <summary>
/// The first scene's boot: starts the loading page.
/// </summary>
public class GameStart : MonoBehaviour
{
    public LoadingPage loadingPage;

    void Start()
    {
        loadingPage.InitScene();
    }
}
