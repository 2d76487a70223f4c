// Starts the game as Unity does: with the language-choice scene, whose one object runs SelectLan.
// Usage: dotnet run --project example -- ko|en|ja
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static SelectLan BuildLanguageScene()
    {
        return new GameObject("SelectLan").AddComponent<SelectLan>();
    }

    static int Main(string[] args)
    {
        string choice = args.Length > 0 ? args[0] : "ko";
        UnityHost.Reset("SelectLan");
        // Scene loads destroy every root object that isn't kept or a prefab, so the language scene
        // is rebuilt here each time SelectLan is loaded again.
        UnityHost.SceneLoaded = name => { if (name == "SelectLan") BuildLanguageScene(); };

        SelectLan selectLan = BuildLanguageScene();
        // Runs 30 frames at the default 1/60 s, so Start has run before a choice is pressed.
        UnityHost.Run(0.5f);
        switch (choice)
        {
            case "ko": selectLan.SelectKorea(); break;
            case "en": selectLan.SelectEnglish(); break;
            case "ja": selectLan.SelectJapan(); break;
            default:
                Console.Error.WriteLine("usage: ko | en | ja");
                return 2;
        }
        // A scene load takes effect only at the end of a frame, so the active scene name is read
        // after one Step.
        UnityHost.Step();
        Console.WriteLine("Pressed " + choice + ": the game loads " + SceneManager.GetActiveScene().name);

        SceneManager.LoadScene("SelectLan");
        UnityHost.Step();
        Console.WriteLine("Language scene again, choice kept: loaded " + SceneManager.GetActiveScene().name);
        UnityHost.Step();
        Console.WriteLine("Start went straight to " + SceneManager.GetActiveScene().name);
        // Exit code 1 means the engine reported at least one exception during the run, and 2 means
        // an unknown choice.
        return UnityHost.Errors.Count == 0 ? 0 : 1;
    }
}
