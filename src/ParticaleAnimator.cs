/*
 * Advances the attached ParticleSystem by hand each frame using real time rather than scaled game
 * time. This keeps it animating even when Time.timeScale is zero.
 */
using UnityEngine;

public class ParticaleAnimator : MonoBehaviour {

    private double lastTime;

    private ParticleSystem particle;

    private void Awake() {
        particle = GetComponent<ParticleSystem>();
    }

    private void Start() {
        lastTime = UnityEngine.Time.realtimeSinceStartup;
    }
    private void Update() {
        float timeElapsed = Time.realtimeSinceStartup - (float)lastTime;
        // The restart argument is false, so the simulation continues from its current state. Child
        // systems are advanced too.
        particle.Simulate(timeElapsed, true, false);
        lastTime = Time.realtimeSinceStartup;

    }
}
