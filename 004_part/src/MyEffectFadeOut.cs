/*
 * Fades a spawned effect out. Particle emission is switched off at once so that live particles run
 * out on their own. A coroutine then scales each mesh renderer's material colour, alpha included,
 * from its starting value down to zero over the given duration. The two arrays must be filled, by
 * Init or in the inspector, before FadeOut runs; EffectFadeOut adds and initialises the component
 * when it is missing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Common;

public class MyEffectFadeOut : MonoBehaviour
{
	public ParticleSystem[] myParticles;
	public MeshRenderer[] myRenderers;

	public void Init()
	{
		myParticles = GetComponentsInChildren<ParticleSystem>();
		myRenderers = GetComponentsInChildren<MeshRenderer>();
	}

	public void FadeOut(float duration)
	{
		foreach (var effect in myParticles)
		{
			var em = effect.emission;
			em.enabled = false;
		}

		StartCoroutine(FadeOutMaterial(duration));
	}

	IEnumerator FadeOutMaterial(float duration)
	{
		var startColors = new List<Color>(myRenderers.Length);
		foreach (var renderer in myRenderers)
		{
			startColors.Add(renderer.material.color);
		}

		float time = 0;
		while (true)
		{
			time += Time.deltaTime;
			// The factor falls linearly from 1 and is clamped at 0. With duration 2 and time 0.5
			// it is 0.75. Clamping makes the last frame write exactly zero, which ends the loop.
			float factor = Mathf.Max(0, 1f - time / duration);
			for (int i = 0; i < myRenderers.Length; i++)
			{
				myRenderers[i].material.color = startColors[i] * factor;
			}
			if (factor == 0)
			{
				break;
			}
			yield return 0;
		}
	}

	public static void EffectFadeOut(GameObject go, float duration)
	{
		var effect = go.GetComponent<MyEffectFadeOut>();
		if(effect == null)
		{
			LogUtils.Warn("Effect used in myPlayable should have MyEffectFadeOut component");
			effect = go.AddComponent<MyEffectFadeOut>();
			effect.Init();
		}
		effect.FadeOut(duration);
	}
}
