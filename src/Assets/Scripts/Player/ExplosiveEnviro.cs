/*
 * Explosive that also leaves a ground effect where it detonates, except a flame effect while it is
 * raining.
 */
using UnityEngine;

[AddComponentMenu("Scripts/Player/Explosive Enviro")]
public class ExplosiveEnviro : Explosive {

    public Effect groundEffect;

    private bool EffectIsFlames(Effect effect) {
        if (effect == null) {
            return false;
        }
        
        var isFlames = false;
        if (effect.GetComponent<Flames>()) {
            isFlames = true;
        }
        if (effect.GetComponent<FlamesEnviro>()) {
            isFlames = true;
        }

        return isFlames;
    }

    public new void OnDetonate() {
        // Destroy in the base call takes effect at frame end, so transform is still usable below.
        base.OnDetonate();

        if (Enviro.Rain.isRaining && EffectIsFlames(groundEffect)) {
            return;
        }
        
	    if (groundEffect) {
	        Instantiate(groundEffect.gameObject, transform.position, transform.rotation);
	    }
	}
	
}
