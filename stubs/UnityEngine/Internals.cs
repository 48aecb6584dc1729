// Lets the tests look at the engine stand-in's scene (FrameLoop's object list).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Games.Tests")]

// Lets the server stand-in draw its images with the PNG writer (Png).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("GameServer")]
