/*
 * Applies the colour chosen for one sprite type to every assigned renderer, particle system, text,
 * image and camera background. Flash backgrounds instead receive the background, effect and alien
 * colours. While enabled, the component listens to the colour-change event. On enable it catches
 * up on any change made while it was disabled by comparing the time of its last apply with the
 * manager's last change time. It removes itself at start when no app instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

// set a colour on a few components, without re-implementing scriptableObject stuff in many different scripts
public class SetSpriteColourByIndex : MonoBehaviour
{
    [Header("Settings")]
    [SerializeField] private ColouredSpriteType spriteType;

    [Header("Component References (assign if used, otherwise leave empty)")]
    [SerializeField] private SpriteRenderer[] spriteRenderers;
    [SerializeField] private ParticleSystem[] particleSystems;
    [SerializeField] private Text[] uiTexts;
    [SerializeField] private Image[] uiImages;
    [SerializeField] private Camera[] cameras;
    [SerializeField] private FlashBackground[] flashBackgrounds;

    /// <summary>
    /// Time of the last apply; OnEnable compares it with the manager's change time to decide
    /// whether to reapply.
    /// </summary>
    private float lastChangeCheckTime = 0f;

    private void Start()
    {
        // Destroy self if main App is not active (e.g. when butterfly effect is previewed in Title scene)
        if (App.instance == null)
        {
            // Only this component is removed; the object and its current colours stay as they are.
            Destroy(this);
            return;
        }

        SetColour();
    }


    private void OnEnable()
    {
        ColourManager.OnColoursChanged += SetColour;

        // For example, if the last apply was at 5 s and the colours changed at 7 s, then 5 < 7 and
        // the component reapplies.
        if (lastChangeCheckTime < ColourManager.instance.lastChangeTime)
        {
            SetColour();
        }
    }


    private void OnDisable()
    {
        // Unsubscribing stops the static event from calling into a disabled or destroyed
        // component.
        ColourManager.OnColoursChanged -= SetColour;
    }


    public void ForceColourUpdate()
    {
        SetColour();
    }


    // change sprite type
    // e.g. used in 'StartBoosterRock' when it turns the popcorn to a laser gun at start of boosted coin grab mode
    public void ChangeSpriteType(ColouredSpriteType newType)
    {
        spriteType = newType;
        SetColour();
    }


    private void SetColour ()
    {
        lastChangeCheckTime = Time.time;
        // All targets except flash backgrounds share this one colour from the current sprite type.
        Color colourToSet = ColourManager.GetChosenColour(spriteType);

        // update sprite renderers
        if (spriteRenderers.Length > 0)
        {
            for (int i = 0; i < spriteRenderers.Length; i++)
            {
                spriteRenderers[i].color = colourToSet;
            }
        }

        // update particles
        if (particleSystems.Length > 0)
        {
            for (int i = 0; i < particleSystems.Length; i++)
            {
                // The main module is a view onto the system, so setting startColor through it
                // updates the particle system itself.
                var mainModule = particleSystems[i].main;
                mainModule.startColor = colourToSet;

                // startColor affects only particles emitted from now on, so particles that are
                // already alive are recoloured directly.
                ForceParticlesColour(colourToSet);
            }
        }

        // update uiTexts
        if (uiTexts.Length > 0)
        {
            for (int i = 0; i < uiTexts.Length; i++)
            {
                uiTexts[i].color = colourToSet;
            }
        }

        // update uiImages
        if (uiImages.Length > 0)
        {
            for (int i = 0; i < uiImages.Length; i++)
            {
                uiImages[i].color = colourToSet;
            }
        }

        // update cameras
        if (cameras.Length > 0)
        {
            for (int i = 0; i < cameras.Length; i++)
            {
                cameras[i].backgroundColor = colourToSet;
            }
        }

        // update flashBackgrounds
        if (flashBackgrounds.Length > 0)
        {
            for (int i = 0; i < flashBackgrounds.Length; i++)
            {
                // Flash backgrounds ignore this component's sprite type and always use these three
                // fixed types.
                Color colourToSetBG = ColourManager.GetChosenColour(ColouredSpriteType.Background);
                Color colourToSetEffect = ColourManager.GetChosenColour(ColouredSpriteType.Effect);
                Color colourToSetAlien = ColourManager.GetChosenColour(ColouredSpriteType.Alien);
                flashBackgrounds[i].SetColours(colourToSetBG, colourToSetEffect, colourToSetAlien);
            }
        }
    }


    private void ForceParticlesColour (Color c)
    {
        for (int p = 0; p < particleSystems.Length; p++)
        {
            int numParticlesAlive = particleSystems[p].particleCount;
            // The array is sized to the live count, so GetParticles fills exactly the particles
            // that are alive.
            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[numParticlesAlive];
            particleSystems[p].GetParticles(particles);

            for (int i = 0; i < particles.Length; i++)
            {
                particles[i].color = c;
            }

            // Writes the recoloured copies back, because GetParticles returns copies rather than
            // references.
            particleSystems[p].SetParticles(particles, numParticlesAlive);
        }
    }
}
