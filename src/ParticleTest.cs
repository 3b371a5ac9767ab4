using UnityEngine;

/// <summary>
/// Debug check that a particle system keeps its visible speed when time is slowed.
/// </summary>
public class ParticleTest : IgnoreTimeScale {
    public ParticleSystem ps;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.A))
        {
            Time.timeScale = 0.01f;
            // 0.01 × 100 = 1, so the particles look unchanged. Each further press multiplies the
            // speed by 100 again.
            ps.playbackSpeed *= 100;
        }      
	}
}
