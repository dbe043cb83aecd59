// The compiled views name the portal's application class ASP.global_asax (their ApplicationInstance property); the
// portal's start, Global.asax.cs, writes that class. While Global.asax.cs is left out of the build, A4Survey.Views.targets
// compiles this alias in its place, so that the views build; once the start builds, this file is no longer compiled.
global using global_asax = System.Web.HttpApplication;
