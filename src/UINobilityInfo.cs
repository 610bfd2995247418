/*
 * Shows the stat bonuses granted by the player's league title level, read from the Title config
 * table. OnInit caches the key and value labels under PropertyAffect and wires the close button if
 * it exists. OnOpen fills in the value labels each time the window opens, so they follow the
 * current title level.
 */
using UnityEngine;

public class UINobilityInfo : UIWin
{
	private UILabel labelHeroAttack;
	private UILabel labelHeroAttackValue;
	private UILabel labelHeroDefence;
	private UILabel labelHeroDefenceValue;
	private UILabel labelPVPOutput;
	private UILabel labelPVPOutputValue;
    private UILabel labelPVPFreeHurt;
	private UILabel labelPVPFreeHurtValue;
	private UILabel labelHeroLife;
	private UILabel labelHeroLifeValue;
	private UILabel labelCommanderPower;
	private UILabel labelCommanderPowerValue;
	
	
	protected override void OnInit ()
	{
        base.OnInit ();
		InitItem ();
	}
	
	private void InitItem() {
		labelHeroAttack = transform.Find ("PropertyAffect/HeroAttack/key").GetComponent<UILabel> ();
		labelHeroAttackValue = transform.Find ("PropertyAffect/HeroAttack/value").GetComponent<UILabel> ();
		labelHeroDefence = transform.Find ("PropertyAffect/HeroDefence/key").GetComponent<UILabel> ();
		labelHeroDefenceValue = transform.Find ("PropertyAffect/HeroDefence/value").GetComponent<UILabel> ();
		labelPVPOutput = transform.Find ("PropertyAffect/PVPOutput/key").GetComponent<UILabel> ();
		labelPVPOutputValue = transform.Find ("PropertyAffect/PVPOutput/value").GetComponent<UILabel> ();
		labelPVPFreeHurt = transform.Find ("PropertyAffect/PVPFreeHurt/key").GetComponent<UILabel> ();
		labelPVPFreeHurtValue = transform.Find ("PropertyAffect/PVPFreeHurt/value").GetComponent<UILabel> ();
		labelHeroLife = transform.Find ("PropertyAffect/HeroLife/key").GetComponent<UILabel> ();
		labelHeroLifeValue = transform.Find ("PropertyAffect/HeroLife/value").GetComponent<UILabel> ();
		labelCommanderPower = transform.Find ("PropertyAffect/CommanderPower/key").GetComponent<UILabel> ();
		labelCommanderPowerValue = transform.Find ("PropertyAffect/CommanderPower/value").GetComponent<UILabel> ();

        // The close button is optional. If it is not found, no close handler is attached.
        Transform _buttonClose = transform.Find("Button");
        if (_buttonClose != null)
        {
            UIEventListener.Get(_buttonClose.gameObject).onClick = delegate(GameObject go)
            {
                UIManager.Instance().CloseWindow(this, null, true);
            };
        }
	}
	
	protected override void OnOpen (object[] args)
	{
        base.OnOpen(args);
		UpdateDisplay ();	
	}
	
	private void UpdateDisplay() {
		int titleLevel = MonoSingleton<CPlayerDataManger>.instance.leagueBasicInfo.title_level;
		// A title level of 0 is shown with level 1's bonuses.
		if(titleLevel == 0)
		{
			titleLevel = 1;	
		}
		
		// Config percentages are divided by 100 using integer division, so 1550 becomes "+15%" and
		// the fraction is dropped.
		labelHeroAttackValue.text = "+" + (Config.instance.GetColumn<int>(Config.Table.Title, titleLevel, PID.Attack)/ 100).ToString () + "%";
		labelHeroDefenceValue.text = "+" + (Config.instance.GetColumn<int>(Config.Table.Title, titleLevel, PID.Defence)/ 100).ToString () + "%";
		labelPVPOutputValue.text = "+" + (Config.instance.GetColumn<int>(Config.Table.Title, titleLevel, PID.PVPAttack)/ 100).ToString () + "%";
		labelPVPFreeHurtValue.text = "+" + (Config.instance.GetColumn<int>(Config.Table.Title, titleLevel, PID.PVPDefence)/ 100).ToString () + "%";
		labelHeroLifeValue.text = "+" + (Config.instance.GetColumn<int>(Config.Table.Title, titleLevel, PID.HP)/ 100).ToString () + "%";
		// Command is shown as a raw value with no percent sign and no scaling, so 200 becomes
		// "+200".
		labelCommanderPowerValue.text = "+" + Config.instance.GetColumn<int>(Config.Table.Title, titleLevel, PID.Command).ToString ();
	}
}
