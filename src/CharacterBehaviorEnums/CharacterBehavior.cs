/*
 * Declares the enums for character movement states, walk styles, stair directions, scripted
 * movement and interaction phases, test switches, NPC movement tasks and value kinds.
 */
using UnityEngine;

namespace CharacterBehaviorEnums
{
    public enum Movements {Idle, Walk, Run, Sneak, SneakRun, Stairs, StairsRun, Jump, Fall, Climb, Interaction}
    public enum Directions {None, Up, Down}
    public enum WalkStyle {None, Walk, Run, Sneak, SneakRun, SneakDynamic}
    public enum externMovements {Start, FirstRotate, Walk, Slide, SecondRotate, End, Nothing, Redirect}
    public enum interactState {Start, ToIdle, Interaction, Reset, Nothing}
    public enum TestState {Off, Test01}
    public enum MainTestState {Off, On}
    public enum MovementTask {Straight, Return, Path, Cycle, Distraction, Investigate, Stand, Work}
    public enum ValueType {Bool, Integer, Float}
}
