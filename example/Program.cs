// Does what Unity does when the game starts: makes the first scene's object, an AppStart, starts
// the engine (its [RuntimeInitializeOnLoadMethod] methods) and steps frames until AppStart has asked
// for the "Menu" level. Scenes are not written, so nothing else is built.
using UnityEngine;

new GameObject("AppStart", typeof(AppStart));
Engine.Start(typeof(AppStart).Assembly);
for (int frame = 0; frame < 600 && Application.loadedLevelName != "Menu"; frame++)
{
    Engine.Step();
}
return Application.loadedLevelName == "Menu" ? 0 : 1;
