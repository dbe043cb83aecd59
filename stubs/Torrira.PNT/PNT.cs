// Stand-in for the interop assembly of the PNT COM component (a host that cannot be had here). Only the
// interfaces of the COM classes and the members that the built files of the PNT adaptor (950) call; the adaptor
// creates them through their CLSIDs, which nothing on this machine registers, so nothing here holds data or
// behaviour.

namespace Torrira.PNT
{
    public interface PNTProject
    {
        void Open(string _fileName);
        void Close();
        void GetQuestionIndex(string _questionName, out int _questionIndex);
        PNTQuestion GetQuestion(int _questionIndex);
    }

    public interface PNTQuestion
    {
        int ChoiceCount { get; }
        void GetChoiceCode(int _choiceIndex, out string _code);
    }
}
