// Stand-in for the EZCameraShake plugin: shakes the camera it sits on by moving its local
// position with an offset that rises over fadeIn and dies out over fadeOut.
using System.Collections.Generic;
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        // World units of offset per unit of magnitude.
        const float PositionInfluence = 0.15f;

        public static CameraShaker Instance;

        /// <summary>The offset currently added to localPosition. Zeroing it drops the shake's share.</summary>
        public Vector3 posAddShake;

        readonly List<Shake> shakes = new List<Shake>();

        void Awake()
        {
            Instance = this;
        }

        public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
        {
            shakes.Add(new Shake(magnitude, roughness, fadeInTime, fadeOutTime));
        }

        void Update()
        {
            if (shakes.Count == 0 && posAddShake == Vector3.zero) return;

            // When other code zeroed posAddShake it also reset localPosition, so nothing stale is removed.
            transform.localPosition = transform.localPosition - posAddShake;

            Vector3 offset = Vector3.zero;
            foreach (Shake shake in shakes)
                offset = offset + shake.Step(Time.deltaTime);
            shakes.RemoveAll(s => s.Done);

            posAddShake = offset * PositionInfluence;
            transform.localPosition = transform.localPosition + posAddShake;
        }

        sealed class Shake
        {
            readonly float magnitude, roughness, fadeIn, fadeOut;
            readonly Vector3 seed;
            float elapsed, tick;

            public Shake(float magnitude, float roughness, float fadeIn, float fadeOut)
            {
                this.magnitude = magnitude;
                this.roughness = roughness;
                this.fadeIn = fadeIn;
                this.fadeOut = fadeOut;
                seed = new Vector3(Random.Range(0f, 100f), Random.Range(0f, 100f), Random.Range(0f, 100f));
            }

            public bool Done { get; private set; }

            /// <summary>Advances by dt and gives the offset: smooth noise of roughness speed, scaled by magnitude and fade.</summary>
            public Vector3 Step(float dt)
            {
                elapsed += dt;
                tick += dt * roughness;
                float fade;
                if (elapsed < fadeIn)
                    fade = elapsed / fadeIn;
                else
                {
                    fade = fadeOut > 0f ? 1f - (elapsed - fadeIn) / fadeOut : 0f;
                    if (fade <= 0f) { Done = true; return Vector3.zero; }
                }
                Vector3 noise = new Vector3(Noise(seed.x), Noise(seed.y), Noise(seed.z));
                return noise * (magnitude * fade);
            }

            // A smooth wobble in -1..1 from two sines at unrelated speeds.
            float Noise(float phase)
            {
                return (Mathf.Sin(tick * 2.3f + phase) + Mathf.Sin(tick * 3.7f + phase * 1.3f)) * 0.5f;
            }
        }
    }
}
