/*
 * Damages the Player while this object's particles enter a trigger. A TimedGate, built in Start
 * with a period of damagePerPeriod seconds, decides whether each trigger event deals a hit.
 */
using System;
using System.Collections.Generic;
using Assets._Project.Scripts;
using Shared;
using UnityEngine;

public class FireBreath : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem ps;
    Player player;
    TimedGate gate;

    [SerializeField]
    float damagePerSecond = 10;

    [SerializeField]
    double damagePerPeriod = 0.2;

    private void Start()
    {
        player = GameObject.Find("Player").GetComponent<Player>();
        gate = new TimedGate(TimeSpan.FromSeconds(damagePerPeriod));
    }

    List<ParticleSystem.Particle> enterParticles = new List<ParticleSystem.Particle>();

    void OnParticleTrigger()
    {
        int numEnter = ps.GetTriggerParticles(ParticleSystemTriggerEventType.Enter, enterParticles);
        // Each hit deals damagePerSecond times the period, for example 10 × 0.2 = 2 damage.
        if (numEnter > 0 && gate.TryEnter())
            player.DamagePlayer(damagePerSecond * (float)damagePerPeriod);
    }

}
