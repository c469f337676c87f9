/*
 * Spawns gifts one at a time after random waits, for as long as it runs. Each round picks an
 * available gift prefab and a random Path in the scene. It places the gift at a random point in
 * that path's range zone plus up to one unit sideways, then restarts the coroutine. Survival mode
 * swaps in its own wait range.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/Scene/Gift Manager")]
public class GiftManager : MonoBehaviour {

    public Gift[] giftPrefab;

    private Gift[] avaliableGifts;

    [Tooltip("Minimum time (in seconds) befor spawning a Gift.")]
    public int minGiftTime;

    [Tooltip("Maximum time (in seconds) befor spawning a Gift.")]
    public int maxGiftTime;

    [Tooltip("Minimum time (in seconds) befor spawning a Gift.")]
    public int minTimeSurvivalMode;

    [Tooltip("Maximum time (in seconds) befor spawning a Gift.")]
    public int maxTimeSurvivalMode;

    private Path[] pathsInScene;

    void Start() {
        if (SurvivalMode.isSurvivalMode) {
            minGiftTime = minTimeSurvivalMode;
            maxGiftTime = maxTimeSurvivalMode;
        }
        pathsInScene = FindObjectsOfType<Path>();
        InitAvaliableGifts();
        StartCoroutine(SpawnGift());
    }

    void InitAvaliableGifts() {
        List<Gift> resultList = new List<Gift>();
        foreach (Gift g in giftPrefab) {
            if (g.IsAvailable()) {
                resultList.Add(g);
            }
        }
        avaliableGifts = resultList.ToArray();
    }

    IEnumerator SpawnGift() {
        // The integer Range excludes its maximum, hence the +1 so maxGiftTime itself can be drawn.
        int waitTime = Random.Range(minGiftTime, maxGiftTime + 1);
        yield return new WaitForSeconds(waitTime);

        // Needs at least one available gift and one Path; with none, the index is out of range.
        var giftIndex = Random.Range(0, avaliableGifts.Length);

        Gift gift = Instantiate(avaliableGifts[giftIndex]);
        int pathIndex = Random.Range(0, pathsInScene.Length);
        Path path = pathsInScene[pathIndex];

        float progress = Random.Range(path.rangeZoneStart, path.rangeZoneEnd);
        var position = path.GetPos(progress);
        var offset = Random.insideUnitCircle;
        position.x += offset.x;
        position.z += offset.y;
        gift.transform.position = position;

        StartCoroutine(SpawnGift());
    }

}
