/*
 * Shows a spinning loading sprite, then loads the named scene asynchronously.
 */
using UnityEngine;
using System.Collections;

public class Preloader : MonoBehaviour {

    public string SceneToLoad = string.Empty;
    public PackedSprite LoadingSprite;

    void Start()
    {
        StartCoroutine(_preLoad());
    }

	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator _preLoad()
    {
        LoadingSprite.PlayAnim("spin");

        // Two frames pass before the load starts, so the spin animation is running when loading
        // begins.
        yield return 0;

        yield return 0; 

        AsyncOperation async = Application.LoadLevelAsync(SceneToLoad);

        // Yielding the AsyncOperation resumes the coroutine only when the scene load has finished.
        yield return async;
    }
}
