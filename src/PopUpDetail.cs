/*
 * Shows a rod's damage, tension and ability texts at its class's minimum level, looked up through
 * RodModel and RodAbilityModel.
 */
using UnityEngine;

public class PopUpDetail : MonoBehaviour 
{
	public tk2dTextMesh damage;
    public tk2dTextMesh tension;
	public tk2dTextMesh stamina;
	public tk2dTextMesh[] abilities;
	
	

    public void SetData(RodModel.RodStructure item)
    {
        RodModel.RodClass rodClass = RodModel.Instance.GetRodClassData (item.rodClass);
        RodModel.RodLevel curr = RodModel.Instance.GetRodLevelData(item.rodId, rodClass.minLevel);

        damage.text = (curr.damage).ToString();
        tension.text = (curr.tension).ToString();

        RenderAbilities (curr);
    }

    private void RenderAbilities(RodModel.RodLevel rod)
    {
        // The first three slots are cleared before filling, so a rod with fewer abilities leaves
        // the rest blank. The ability list must not be longer than the slot array.
        for( int i = 0; i < 3; i++)
        {
            abilities[i].text = string.Empty;
        }

        for( int i = 0; i < rod.ability.Count; i ++)
        {
            RodAbilityModel.RodAbility getData = RodAbilityModel.Instance.GetRodAbilityData(rod.ability[i]);

            abilities[i].text = getData.effectDesc; 
        }
    }

}
