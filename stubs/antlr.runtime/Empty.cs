// Stand-in for the antlr.runtime assembly: Program.cs's resolver and Resources.antlr_runtime
// name it, and nothing calls into it, so it holds no types.
