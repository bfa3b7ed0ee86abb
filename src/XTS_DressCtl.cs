/*
 * Changes a DragonBones role's clothing. DressChange swaps the display in a named slot for a
 * texture, and PlayChange plays the change sound and an effect at that slot.
 */
using DragonBones;
using UnityEngine;

public class XTS_DressCtl :MonoBehaviour 
{
    public string DragonBoneName;
    public string armatureName;
    public ParticleSystem particleChange;
    public AudioClip audioChange;

    public void PlayChange(string slotName)
    {
        AudioPlayer.GetInstance().PlayAudio(this ,this.audioChange, -1.0f);

        // Needs a child named Slots that holds a child with the slot's name; Find returns null
        // otherwise.
        particleChange.transform.position = this.transform.Find("Slots").Find(slotName).transform.position;
        particleChange.Play();
    }

    public void DressChange(string slotName, Texture2D texture)
    {
        UnityFactory.factory.ReplaceSlotDisplay(
            DragonBoneName,
            armatureName,
            slotName,
            slotName,
            this.GetComponent<UnityArmatureComponent>().armature.GetSlot(slotName),
            texture,
            new Material(Shader.Find("Sprites/Default")),
            false
        );
    }

    
}
