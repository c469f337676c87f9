/*
 * Tracks energy stored in player progress, refilling one unit every refillTime seconds up to
 * maxEnergy. On start and on resume, time spent away is credited in whole intervals. A coroutine
 * then waits out the rest of the current interval. Starting a level spends one unit.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Energy : MonoBehaviour {

    public Text amount;

    public int energy {
        get {
            return PlayerProgressInstance.instance.data.energyData.currentEnergy;
        }
        set {
            PlayerProgressInstance.instance.data.energyData.currentEnergy = value;
        }
    }

    public int maxEnergy = 6;

    public float refillTime = 60;

    public int refillPrice = 2000;

    private Coroutine refillCoroutine;

    void Start() {
        Init();
    }

    void OnApplicationPause(bool status) {
        if (!status) {
            Init();
        }
    }

    private void Init() {
        if (NeedRefill()) {
            UpdateBackgroundRefill();

            // After background update still needs refill
            if (NeedRefill()) {
                StartCoroutineForRefill();
            }
        }
    }

    private void AddEnergy(int amount) {
        energy += amount;
        // Every change is clamped to 0..maxEnergy, so RefillNow simply fills to the maximum.
        energy = Mathf.Clamp(energy, 0, maxEnergy);
    }
    
    private void UpdateBackgroundRefill() {
        DateTime now = DateTime.Now;
        DateTime lastRefillStart = PlayerProgressInstance.instance.data.energyData.lastEnergyRefillStart;
        if (DateTime.Compare(lastRefillStart, now) < 0) {
            double secondsPassed = (now - lastRefillStart).TotalSeconds;
            var refillCount = (int)(secondsPassed / refillTime);
            // The start moves forward by the credited intervals and keeps the partial one: with
            // refillTime 60 and 150 seconds passed, two units are added and the start becomes 30
            // seconds ago.
            PlayerProgressInstance.instance.data.energyData.lastEnergyRefillStart = now.Subtract(new TimeSpan(0, 0, (int) (secondsPassed - refillCount * refillTime)));
            AddEnergy(refillCount);
        } else {
            // A start time at or after now counts as fully refilled.
            energy = maxEnergy;
        }
    }

    void Update() {
        amount.text = energy + "/" + maxEnergy;
    }

	public void OnStartLevel() {
        if (energy == maxEnergy) {
            // Only a full meter stamps a new start, so a countdown already running is not reset.
            StartRefill();
        }
	    energy--;
        energy = Mathf.Clamp(energy, 0, maxEnergy);
	}

    private bool NeedRefill() {
        return energy < maxEnergy;
    }

    private void StartRefill() {
        PlayerProgressInstance.instance.data.energyData.lastEnergyRefillStart = DateTime.Now;
    }

    IEnumerator Refill() {
        DateTime now = DateTime.Now;
        DateTime lastRefillStart = PlayerProgressInstance.instance.data.energyData.lastEnergyRefillStart;

        // Waits only what is left of the interval, 30 seconds in the 150-second case above.
        var time = refillTime - (float)(now - lastRefillStart).TotalSeconds;
        yield return new WaitForSeconds(time);
        AddEnergy(1);
        
		if (NeedRefill()) {
            StartRefill();
            StartCoroutineForRefill();
		}
		yield return 0;
	}

    public void RefillNow() {
        AddEnergy(maxEnergy);
    }

    private void StartCoroutineForRefill() {
        if (refillCoroutine != null) {
            StopCoroutine(refillCoroutine);
        }
        refillCoroutine = StartCoroutine(Refill());
    }

    void OnDestroy() {
        if (refillCoroutine != null) {
            StopCoroutine(refillCoroutine);
        }
    }

}
