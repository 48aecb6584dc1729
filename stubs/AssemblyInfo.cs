// Stand-in assembly root: the engine and plug-in stand-ins live in the folders beside this file.
