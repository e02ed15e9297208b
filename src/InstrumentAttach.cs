using UnityEngine;

public class InstrumentAttach : ObjectAttach
{
    public AudioClip soundGood; // ce son sera jouer si on peut ojouer un son
    public AudioClip soundBad; // ce son sera joué si on a des problémes

    AudioBank pbank; // le gestionnaire des bruits des objects
    MusicalInstrument pId; // le nom de l'object

	protected override void Start()
	{
		base.Start();
		this.pbank = this.GetComponent<AudioBank>(); // ont du recovoir le pbank
        // The instrument id is looked up from the GameObject name.
        pId = (MusicalInstrument)CharacterAnimationManager.FindValue<MusicalInstrument>(name); // on recupere le nom
	}

	protected override void AttachToCharacter()
	{
		base.AttachToCharacter();
        CharacterPersonnality personnality = owner.gameObject.GetComponent<CharacterPersonnality>(); // appelle le componend characterPersonnality pour connaitre la valeur des instrument jouable
        // If the character cannot play this instrument the bad sound loops, otherwise the good
        // sound loops, both for the shared instrument duration.
        if (personnality.cantPlayedInstrument == pId) 
        {
            this.pbank.PlayAudioClipLooping(soundBad, AudioSourceManager.Instance.GetInstrumentTimer()); // joue le son si il ne faut pas jouer
        }
        else
        {
            this.pbank.PlayAudioClipLooping(soundGood, AudioSourceManager.Instance.GetInstrumentTimer()); // joue le son si il faut jouer
        }
	}

	protected override void DetachFromCharacter()
	{
        // empecher le son de jouer
		this.pbank.audioSource.Stop();
		// Clearing playOnAwake keeps the sound from restarting when the object is re-enabled.
		this.pbank.audioSource.playOnAwake = false;

	}

	
}
