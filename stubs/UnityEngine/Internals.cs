// Lets the tests look at the engine stand-in's scene (FrameLoop's object list).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Games.Tests")]
