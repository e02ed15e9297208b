/*
 * Holds the serialized settings for one interactive object: whether it is dragged or touched,
 * along which axes, with which sounds, animation scripts, squash parameters, physics options and
 * storage or waiting rules. Most fields are plain inspector values. A subset is exposed through
 * get/set properties that read and write the same backing fields, so a change made through a
 * property is the value that gets serialized. The only behaviour is InitSimplePanGesture, which
 * configures the pan gesture held in spg.
 */
using System;
using System.Collections.Generic;

using UnityEngine;


[Serializable]
public class ScriptCafe2:MonoBehaviour
{
    [SerializeField] private bool disabled;

    [SerializeField] private bool dragAndDrop;
    /// <summary>
    /// Defaults to XY. The TypeDeMouvement enum declared at the bottom of the class offers XY,
    /// OnlyX and OnlyY.
    /// </summary>
    [SerializeField] private TypeDeMouvement mouvement = TypeDeMouvement.XY;

    /// <summary>
    /// Each Added flag sits beside the clip it pairs with. Only the begin and end pairs have
    /// properties; the drag pair is reachable only through serialization.
    /// </summary>
    [SerializeField] private bool soundBeginAdded;
    [SerializeField] private bool soundEndAdded;
    [SerializeField] private bool soundDragAdded;
    [SerializeField] private AudioClip soundBegin;
    [SerializeField] private AudioClip soundEnd;
    [SerializeField] private AudioClip soundDrag;
    /// <summary>
    /// InitSimplePanGesture dereferences spg without a null check, so spg must be assigned before
    /// that call.
    /// </summary>
    [SerializeField] private TouchScript.Gestures.Simple.SimplePanGesture spg;
    [SerializeField] private TouchScript.Behaviors.Transformer2D t2D;

    /// <summary>
    /// Flag paired with animationScriptDD. Both are exposed through AnimationScriptAddedDD and
    /// AnimationScriptDD.
    /// </summary>
    [SerializeField] private bool animationScriptAddedDD;

    [SerializeField] private SetAnimationDD animationScriptDD;

    /// <summary>
    /// Starts true for a freshly added component and is read and written through FirstTimeAdd.
    /// </summary>
    [SerializeField] private bool firstTimeAdd = true;
    [SerializeField] private bool dragOnFrontSortingLayer;
    [SerializeField] private float speed;

    [SerializeField] private bool enableSquash;
    [SerializeField] private float elasticity;
    [SerializeField] private Vector2 amplitudeMin;
    [SerializeField] private Vector2 amplitudeMax;
    /// <summary>
    /// Typed with the enum nested in SquashDragDrop, so the squash motion options come from that
    /// class and not from TypeDeMouvement.
    /// </summary>
    [SerializeField] private SquashDragDrop.MouvementType tMouvement;

    [SerializeField] private bool enableAnimationDD;
    [SerializeField] private bool physique;
    [SerializeField] private float gravScale;

    [SerializeField] private bool retourOrigine;

    [SerializeField] private bool enableSoundDD;
    [SerializeField] private bool enableSoundOnDragLoop;

    [SerializeField] private bool setIsKinematic;

    [SerializeField] private bool hideBulle;
    [SerializeField] private GameObject bulle;

    [SerializeField] private bool enableAnObject;
    [SerializeField] private GameObject particules;

    [SerializeField] private bool enableObjectAtEnd;
    [SerializeField] private GameObject objectToActive;

    /// <summary>
    /// The getter returns the list instance itself, not a copy, so edits made by a caller change
    /// the serialized list directly. The same holds for ObjWithPerso and ItemsToWait.
    /// </summary>
    public List<GameObject> BadFood
    {
        get { return (badFood); }
        set { badFood = value; }
    }

    public List<GameObject> ObjWithPerso
    {
        get { return (objWithPerso); }
        set { objWithPerso = value; }
    }

    public List<GameObject> ItemsToWait
    {
        get { return itemsToWait; }
        set { itemsToWait = value; }
    }

    public bool MustBeDestroyed
    {
        get { return mustBeDestroyed; }
        set { mustBeDestroyed = value; }
    }

    public bool MustBeHidden
    {
        get { return mustBeHidden; }
        set { mustBeHidden = value; }
    }

    public bool FirstTimeAdd
    {
        get { return (firstTimeAdd); }
        set { firstTimeAdd = value; }
    }

    /// <summary>
    /// Defaults to Click, the same default trigger name that SetAnimationTouch uses.
    /// </summary>
    [SerializeField] private string animationTouchTriggerName = "Click";
    [SerializeField] private Vector2 tailleEmplacement = new Vector2(0.5f, 0.5f);

    [SerializeField] private bool touch;
    [SerializeField] private bool evenement;
    [SerializeField] private bool enableSound;

    [SerializeField]
    private PlayAudioTouch touchAudioScript;

    [SerializeField] private bool touch_Squash;
    /// <summary>
    /// Stored as a plain UnityEngine.Object, with its name kept separately in scriptName. Both
    /// fields have get/set properties.
    /// </summary>
    [SerializeField] private UnityEngine.Object script;
    [SerializeField] private string scriptName;
    [SerializeField] private AudioSource audioSourceTouch;
    [SerializeField]
    private AudioClip sound;
    [SerializeField] private bool enableAnimation;
    [SerializeField] private SetAnimationTouch animationScript;

    public PlayAudioTouch TouchAudioScript
    {
        get { return (touchAudioScript); }
        set { touchAudioScript = value; }
    }

    public SetAnimationDD AnimationScriptDD
    {
        get { return animationScriptDD; }
        set { animationScriptDD = value; }
    }

    public bool AnimationScriptAddedDD
    {
        get { return animationScriptAddedDD; }
        set { animationScriptAddedDD = value; }
    }

    public bool AnimationScriptAdded
    {
        get { return (animationScriptAdded); }
        set { animationScriptAdded = value; }
    }

    public SetAnimationTouch AnimationScript
    {
        get { return (animationScript); }
        set { animationScript = value; }
    }

    public bool EnableAnimation
    {
        get { return (enableAnimation); }
        set { enableAnimation = value; }
    }

    public TouchScript.Behaviors.Transformer2D T2D
    {
        get { return (t2D); }
        set { t2D = value; }
    }

    public TouchScript.Gestures.Simple.SimplePanGesture Spg
    {
        get { return (spg); }
        set { spg = value; }
    }

    public bool DragAndDrop
    {
        get { return dragAndDrop; }
        set { dragAndDrop = value; }
    }

    public bool Touch
    {
        get { return (touch); }
        set { touch = value; }
    }

    public TypeDeMouvement Mouvement
    {
        get { return mouvement; }
        set { mouvement = value; }
    }

    public bool Touch_Squash
    {
        get { return (touch_Squash); }
        set { touch_Squash = value; }
    }

    public bool Evenement
    {
        get { return (evenement); }
        set { evenement = value; }
    }

    public bool EnableSound
    {
        get { return (enableSound); }
        set { enableSound = value; }
    }

    public UnityEngine.Object Script
    {
        get { return (script); }
        set { script = value; }
    }

    public string ScriptName
    {
        get { return scriptName; }
        set { scriptName = value; }
    }

    /// <summary>
    /// SoundTouch is the property name for the field called sound.
    /// </summary>
    public AudioClip SoundTouch
    {
        get { return (sound); }
        set { sound = value; }
    }

    public bool SoundBeginAdded
    {
        get { return soundBeginAdded;}
        set { soundBeginAdded = value; }
    }

    public bool SoundEndAdded
    {
        get { return soundEndAdded;}
        set { soundEndAdded = value; }
    }

    public AudioClip SoundBegin
    {
        get { return (soundBegin); }
        set { soundBegin = value; }
    }

    public AudioClip SoundEnd
    {
        get { return (soundEnd); }
        set { soundEnd = value; }
    }

    public AudioSource AudioSourceTouch
    {
        get { return (audioSourceTouch); }
        set { audioSourceTouch = value; }
    }

    /// <summary>
    /// Backing field for AnimationScriptAdded. It is declared after the property that uses it,
    /// which C# allows.
    /// </summary>
    [SerializeField] private bool animationScriptAdded;
    [SerializeField] private bool rangement;
    [SerializeField] private bool poubelle;
    [SerializeField] private bool rangeable;
    [SerializeField] private bool jetable;
    [SerializeField] private bool personnage;
    [SerializeField] private List<GameObject> badFood;

    [SerializeField] private GameObject animationTouchTriggerTarget;
    [SerializeField] private GameObject hotspot;

    /// <summary>
    /// waitForSpecificItem and waitForPersoAndObj have no properties. Only their lists, itemsToWait
    /// and objWithPerso, are exposed.
    /// </summary>
    [SerializeField] private bool waitForSpecificItem;
    [SerializeField] private List<GameObject> itemsToWait;
    [SerializeField] private bool mustBeDestroyed;
    [SerializeField] private bool mustBeHidden;

    [SerializeField] private bool waitForPersoAndObj;
    [SerializeField] private List<GameObject> objWithPerso;

    /// <summary>
    /// Axis choice stored in mouvement.
    /// </summary>
    public enum TypeDeMouvement
    {
        XY,
        OnlyX,
        OnlyY
    }

    /// <summary>
    /// Projects the pan onto a global plane whose normal is (0,0,1), the world XY plane. It sets
    /// MovementThreshold to 0, so there is no minimum travel before the pan is recognised. Only spg
    /// is written; t2D is left untouched.
    /// </summary>
    public void InitSimplePanGesture()
    {
        spg.Projection = TouchScript.Gestures.Simple.Transform2DGestureBase.ProjectionType.Global;
        spg.ProjectionNormal = new Vector3(0,0,1);
        spg.MovementThreshold = 0;
    }
}
