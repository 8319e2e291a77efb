/*
 * Ties four OpenCloseItem switches to PlayerPrefs keys: Start hooks each slider's onChange to a
 * handler, Init loads three saved states, and the handlers save the new value and start or stop
 * music or camera rotation. Missing keys default to 1, which reads as open.
 */
using UnityEngine;
public class SoundOptionPanel : MonoBehaviour
{
	public OpenCloseItem soundEffect;
	public OpenCloseItem soundBg;
	public OpenCloseItem soundFight;
	public OpenCloseItem CameraRotate;
	private void Start()
	{
		EventDelegate.Add(this.soundEffect.scrollBar.onChange, this.ChangeSoundEffect);
		EventDelegate.Add(this.soundBg.scrollBar.onChange, this.ChangeSoundBg);
		EventDelegate.Add(this.soundFight.scrollBar.onChange, this.ChangeSoundFight);
		EventDelegate.Add(this.CameraRotate.scrollBar.onChange, this.ChangeCameraRotate);
	}
	public void Init()
	{
		// CameraRotate is not loaded here, so its slider keeps its current value.
		this.soundEffect.IsOpen = (PlayerPrefs.GetInt("SoundEffect", 1) == 1);
		this.soundBg.IsOpen = (PlayerPrefs.GetInt("SoundBg", 1) == 1);
		this.soundFight.IsOpen = (PlayerPrefs.GetInt("SoundFight", 1) == 1);
		this.soundEffect.Refresh();
		this.soundBg.Refresh();
		this.soundFight.Refresh();
	}
	public void ChangeSoundEffect()
	{
		// Only saves the flag; nothing is played or stopped.
		if (this.soundEffect.IsOpen)
		{
			PlayerPrefs.SetInt("SoundEffect", 1);
		}
		else
		{
			PlayerPrefs.SetInt("SoundEffect", 0);
		}
		this.soundEffect.Refresh();
	}
	public void ChangeSoundBg()
	{
		if (this.soundBg.IsOpen)
		{
			// Music starts only if the saved value was 0, so repeated open events do not restart
			// it.
			if (PlayerPrefs.GetInt("SoundBg", 1) == 0)
			{
				PlayerPrefs.SetInt("SoundBg", 1);
				// A FightPanel plays the fight track, any other panel the main track; LanGang uses
				// the Korea tracks instead.
				if (PanelManager.GetInstance().GetCurrentPanel() is FightPanel)
				{
					if (PlayerPrefs.GetInt("SoundBg", 1) == 1)
					{
						if (AccountControl.Channel != ChannelType.Android_LanGang)
						{
							MusicManager.instance.PlayMusic(AudioConfig.BG_Fight);
						}
						else if (AccountControl.Channel != ChannelType.WP_Gfinder)
						{
							MusicManager.instance.PlayMusic(AudioConfig.BG_Korea_PVE);
						}
					}
				}
				else if (AccountControl.Channel != ChannelType.Android_LanGang)
				{
					MusicManager.instance.PlayMusic(AudioConfig.BG_Main);
				}
				else
				{
					MusicManager.instance.PlayMusic(AudioConfig.BG_Korea_Main);
				}
			}
		}
		else
		{
			// Stops the current track and, by channel, BG_Frist or the Korea main track as well.
			PlayerPrefs.SetInt("SoundBg", 0);
			MusicManager.instance.Stop(MusicManager.instance.curBGM);
			if (AccountControl.Channel != ChannelType.Android_LanGang)
			{
				MusicManager.instance.Stop(AudioConfig.BG_Frist);
			}
			else
			{
				MusicManager.instance.Stop(AudioConfig.BG_Korea_Main);
			}
		}
		this.soundBg.Refresh();
	}
	public void ChangeSoundFight()
	{
		if (this.soundFight.IsOpen)
		{
			// Turning on only saves 1; no battle music starts here.
			if (PlayerPrefs.GetInt("SoundFight", 1) == 0)
			{
				PlayerPrefs.SetInt("SoundFight", 1);
				if (PlayerPrefs.GetInt("SoundBg", 1) == 1 && PanelManager.GetInstance().GetCurrentPanel() is FightPanel)
				{
				}
			}
		}
		else if (PlayerPrefs.GetInt("SoundFight", 1) == 1)
		{
			// Runs only when the saved value was 1; stops all battle music.
			PlayerPrefs.SetInt("SoundFight", 0);
			MusicManager.instance.StopAllBattleBGmusic();
		}
		this.soundFight.Refresh();
	}
	public void ChangeCameraRotate()
	{
		// Updates IslandRotate and BuildingCamera.CanRotate only when the saved value differs;
		// labels are not refreshed here.
		if (this.CameraRotate.IsOpen)
		{
			if (PlayerPrefs.GetInt("IslandRotate", 1) == 0)
			{
				PlayerPrefs.SetInt("IslandRotate", 1);
				BuildingCamera.CanRotate = true;
			}
		}
		else if (PlayerPrefs.GetInt("IslandRotate", 1) == 1)
		{
			PlayerPrefs.SetInt("IslandRotate", 0);
			BuildingCamera.CanRotate = false;
		}
	}
}
