/*
 * Loads the menu, steps one frame, prints it, then plays each input line.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene(0);
Engine.Frame();
Console.WriteLine(Scenes.Screen());
for (string line; (line = Console.ReadLine()) != null;)
    Console.WriteLine(Scenes.Play(line));
