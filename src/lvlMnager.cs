/*
 * Works out the enemy count for the current level and sets up the level progress slider. Start
 * first sets the slider maximum to the enemy count, then sliderMeter overwrites it with a
 * distance-based value, so the distance value is the one that stays.
 */
using UnityEngine;
public class lvlMnager : MonoBehaviour
{
    public static lvlMnager instance;
	internal int MaxEnenmies;

	internal float sliderTransition;
	private float maxSliderTransition;

	private void Awake()
	{
		instance = this;
	}
	void Start()
    {
		assignMaxEnemies();
		setLvlSliderMaxVal();
		maxSliderTransition = 1;
		sliderTransition = maxSliderTransition;
		sliderMeter();
	}

	void sliderMeter()
	{
		// For example, HurdleDistance 200 and 22 enemies give 200*22 + (200-130) = 4470. It uses
		// whatever HurdleDistance holds when this Start runs.
		var distVal= oneSideHurdleSpawner.instance.HurdleDistance * MaxEnenmies + (oneSideHurdleSpawner.instance.HurdleDistance - 130);
		GamePlayUi.instance.lvlSlider.maxValue = distVal;
	}

	void assignMaxEnemies()
	{		
			if (DataManager.instance.getLevelNo == 1)
			{
				MaxEnenmies = DataManager.instance.getMaxEnenmies;
			}
			else
			{
				// Levels after 1 add about 7 percent, rounded up. A base of 20 gives 20 +
				// ceil(1.4) = 22.
				MaxEnenmies = (DataManager.instance.getMaxEnenmies + 
					Mathf.CeilToInt( (DataManager.instance.getMaxEnenmies * 7) / 100f));
			}
	}

	void Update()
    {
    }
	public void incSliderVal()
	{
		// Steps the slider by one unit per call, whatever its current maximum is.
		GamePlayUi.instance.lvlSlider.value += 1;
	}

	void setLvlSliderMaxVal()
	{
		GamePlayUi.instance.lvlSlider.maxValue = MaxEnenmies;
	}
}
