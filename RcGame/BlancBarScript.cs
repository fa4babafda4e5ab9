/*
 * Drives an energy bar image from GameControl each frame. It shows the current energy and the
 * total path cost as text, and sets a shader main threshold to the remaining fraction. It also
 * eases a second threshold toward the fraction left after paying the path cost. Below an alert
 * fraction, it pulses the image colour between two colours. Start must run first, because it
 * clones the image material so threshold writes go to this copy and not the shared asset.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BlancBarScript : MonoBehaviour 
{
	Image image = null;
	Material material = null;

	private float newCost = 1f;
	private float oldCost = 1f;
	[SerializeField] private Text energyText = null;
	[SerializeField] private Text costText = null;

	[HeaderAttribute("BB Glowing Settings")]
	public bool glowing;
	[SerializeField] private float blancAlertPercent = 0.5f;

	[HeaderAttribute("BB Glowing")]
	public Color color1 = new Color(1, 1, 1, 1);
	public Color color2 = new Color(0.92f, 0.72f, 0.72f, 1);
	public bool firstFade = true;
	public float t = 0;
	public float duration = 0.5f;
	private float currSecThreshold = 1f;

	// Use this for initialization
	void Start () 
	{
		image = GetComponent<UnityEngine.UI.Image>();
		material = UnityEngine.Object.Instantiate(image.material);
		material.SetFloat("_SecThreshold", 1f);
		image.material = material;
	}
	
	// Update is called once per frame
	void Update () 
	{
		float fractionBlanc = GameControl.Instance.fractionBlanc;

		energyText.text = ((int) GameControl.Instance.blanc).ToString();
		costText.text = GameControl.Instance.TotalPathCost().ToString();

		// At or below blancAlertPercent (default 0.5), glowing turns on, and GlowingBlancBars
		// pulses the colour.
		if(fractionBlanc <= blancAlertPercent)
		{
			if(!glowing)
			{
				glowing = true;
			}
		}else
		{
			if(glowing)
			{
				glowing = false;
			}
		}

		GlowingBlancBars();

		material.SetFloat("_MainThreshold", fractionBlanc);
		image.material = material;

		float totalPathCost = GameControl.Instance.TotalPathCost();
		// Fraction left after paying for the path, in bar units; for example, fraction 0.8 with
		// cost 20 and max 100 gives 0.6.
		newCost = fractionBlanc - (totalPathCost / GameControl.Instance.maxBlanc);

		// Eases oldCost 30% of the way toward newCost each frame, rounded to three decimals; for
		// example, oldCost 1 and newCost 0.6 give 0.88, then 0.796.
		oldCost = (float) Math.Round(((newCost - oldCost) * 0.3f + oldCost), 3);

		// The second threshold is rewritten only while the easing still moves or has drifted 0.005
		// from the last written value.
		if(Mathf.Abs(newCost - oldCost) >= 0.005f || Mathf.Abs(oldCost - currSecThreshold) >= 0.005f)
		{
			currSecThreshold = oldCost;

			material.SetFloat("_SecThreshold", currSecThreshold);
			image.material = material;
		}
		else
		{
			// Once easing has settled and no path is planned, the second threshold snaps to the
			// main fraction.
			if(totalPathCost == 0)
			{
				currSecThreshold = fractionBlanc;
				material.SetFloat("_SecThreshold", fractionBlanc);
				image.material = material;
			}
		}
	}


	/// <summary>
	/// Ping-pongs the colour: t runs from 0 to 1 over duration seconds, then firstFade flips and t
	/// restarts, so one full pulse takes about twice duration.
	/// </summary>
	void GlowingBlancBars()
	{
		if(glowing && firstFade)
		{
			image.color = Color.Lerp(color1, color2, t);

			if(t < 1)
			{
				t += Time.deltaTime / duration;
			}
			else
			{
				firstFade = false;

				t = 0;
			}

		}else if(glowing && !firstFade)
		{
			image.color = Color.Lerp(color2, color1, t);

			if(t < 1)
			{
				t += Time.deltaTime / duration;
			}
			else
			{
				firstFade = true;

				t = 0;
			}

		}else
		{
			image.color = color1;
			t = 0;
			firstFade = true;
		}
	}


}
