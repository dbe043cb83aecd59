/*
 * Implements the named functions of the expression evaluator as TFonction subclasses. Each
 * constructor sets identifying bytes in FValeur.Data, the allowed argument range
 * FMinArguments..FMaxArguments, and priority 100. Execute reads NombreArguments operands from the
 * TParseurPile and writes a single result. Functions that need their arguments in written order
 * store them in an array filled from the last index down, because the reads return the last
 * argument first. Several numeric functions return the sentinel -9.999999e+06 for unusable input,
 * while LOG and Ln throw an EOperandeException and NBR counts answered codes across questionnaire
 * variables.
 */
namespace uLegacyParser {
	internal class TFonctionMax : TFonction {
		public TFonctionMax() {
			System.Array.Copy(new byte[]{3, 77, 65, 88}, FValeur.Data, 4);
			FMinArguments = 2;
			FMaxArguments = 5000;
			FPriorite = 100;
		}
		public override void Execute(TParseurPile ParseurPile) {
			double valeur, valeurMaxi;
			int i;
			// The starting maximum is -9.9999999e+07, so that is the result when every argument is
			// lower. Arguments are not checked for the sentinel and take part like any number.
			valeurMaxi = -9.9999999e+07;
			int nombreArguments = NombreArguments;
			for (i = 1; i <= nombreArguments; i++) {
				valeur = ParseurPile.OperandeDouble;
				if (valeur > valeurMaxi) {
					valeurMaxi = valeur;
				}
			}
			ParseurPile.OperandeDouble = valeurMaxi;
		}
	}
	internal class TFonctionMin : TFonction {
		public TFonctionMin() {
			System.Array.Copy(new byte[]{3, 77, 73, 78}, FValeur.Data, 4);
			FMinArguments = 2;
			FMaxArguments = 5000;
			FPriorite = 100;
		}
		public override void Execute(TParseurPile ParseurPile) {
			double valeur, valeurMini;
			int i;
			// Starts from 9.99999999e+08. A sentinel argument is compared as an ordinary number
			// and, being negative, wins over any larger argument.
			valeurMini = 9.99999999e+08;
			int nombreArguments = NombreArguments;
			for (i = 1; i <= nombreArguments; i++) {
				valeur = ParseurPile.OperandeDouble;
				if (valeur < valeurMini) {
					valeurMini = valeur;
				}
			}
			ParseurPile.OperandeDouble = valeurMini;
		}
	}
	internal class TFonctionSQR : TFonction {
		public TFonctionSQR() {
			System.Array.Copy(new byte[]{3, 83, 81, 82}, FValeur.Data, 4);
			FMinArguments = 1;
			FMaxArguments = 1;
			FPriorite = 100;
		}
		public override void Execute(TParseurPile ParseurPile) {
			double valeur = ParseurPile.OperandeDouble;
			// Negative input and the sentinel both give the sentinel; otherwise the square root is
			// returned, so 9 gives 3.
			if (valeur == -9.999999e+06f || valeur < 0f) {
				ParseurPile.OperandeDouble = -9.999999e+06;
			} else {
				ParseurPile.OperandeDouble = Borland.Delphi.Units.System.Sqrt(valeur);
			}
		}
	}
	internal class TFonctionABS : TFonction {
		public TFonctionABS() {
			System.Array.Copy(new byte[]{3, 65, 66, 83}, FValeur.Data, 4);
			FMinArguments = 1;
			FMaxArguments = 1;
			FPriorite = 100;
		}
		public override void Execute(TParseurPile ParseurPile) {
			double valeur = ParseurPile.OperandeDouble;
			// Only the sentinel is passed through unchanged, so it keeps its negative sign instead
			// of being turned positive by Math.Abs.
			if (valeur == -9.999999e+06f) {
				ParseurPile.OperandeDouble = -9.999999e+06;
			} else {
				ParseurPile.OperandeDouble = System.Math.Abs(valeur);
			}
		}
	}
	internal class TFonctionEXP : TFonction {
		public TFonctionEXP() {
			System.Array.Copy(new byte[]{3, 69, 88, 80}, FValeur.Data, 4);
			FMinArguments = 1;
			FMaxArguments = 1;
			FPriorite = 100;
		}
		public override void Execute(TParseurPile ParseurPile) {
			// There is no sentinel check here: the value goes straight to Exp.
			double valeur = ParseurPile.OperandeDouble;
			valeur = Borland.Delphi.Units.System.Exp(valeur);
			ParseurPile.OperandeDouble = valeur;
		}
	}
	internal class TFonctionLOG : TFonction {
		public TFonctionLOG() {
			System.Array.Copy(new byte[]{3, 76, 79, 71}, FValeur.Data, 4);
			FMinArguments = 1;
			FMaxArguments = 1;
			FPriorite = 100;
		}
		public override void Execute(TParseurPile ParseurPile) {
			double valeur = ParseurPile.OperandeDouble;
			// Zero or negative input raises an error instead of returning the sentinel. The
			// exception is stored on ParseurPile.ParserException with NoErreur 15 before being
			// thrown, and its message is the value in double quotes.
			if (valeur <= 0f) {
				ParseurPile.ParserException = new EOperandeException(string.Concat("\"", Borland.Vcl.Units.SysUtils.FloatToStr(valeur), "\""));
				EParserException loc_parserException = ParseurPile.ParserException;
				loc_parserException.NoErreur = 15;
				throw ParseurPile.ParserException;
			}
			valeur = Borland.Vcl.Units.Math.Log10(valeur);
			ParseurPile.OperandeDouble = valeur;
		}
	}
	internal class TFonctionLn : TFonction {
		public TFonctionLn() {
			System.Array.Copy(new byte[]{2, 76, 78}, FValeur.Data, 3);
			FMinArguments = 1;
			FMaxArguments = 1;
			FPriorite = 100;
		}
		public override void Execute(TParseurPile ParseurPile) {
			double valeur = ParseurPile.OperandeDouble;
			if (valeur <= 0f) {
				ParseurPile.ParserException = new EOperandeException(string.Concat("\"", Borland.Vcl.Units.SysUtils.FloatToStr(valeur), "\""));
				EParserException loc_parserException = ParseurPile.ParserException;
				loc_parserException.NoErreur = 15;
				throw ParseurPile.ParserException;
			}
			// Log2 gives the base-2 logarithm, so 8 gives 3; non-positive input is rejected above
			// in the same way as LOG.
			valeur = Borland.Vcl.Units.Math.Log2(valeur);
			ParseurPile.OperandeDouble = valeur;
		}
	}
	internal class TFonctionSGN : TFonction {
		public TFonctionSGN() {
			System.Array.Copy(new byte[]{3, 83, 71, 78}, FValeur.Data, 4);
			FMinArguments = 1;
			FMaxArguments = 1;
			FPriorite = 100;
		}
		public override void Execute(TParseurPile ParseurPile) {
			double valeur = ParseurPile.OperandeDouble;
			// The sentinel is negative, so it gives -1 here.
			if (valeur < 0f) {
				valeur = -1;
			} else if (valeur > 0f) {
				valeur = 1;
			} else {
				valeur = 0;
			}
			ParseurPile.OperandeDouble = valeur;
		}
	}
	internal class TFonctionSOM : TFonction {
		public TFonctionSOM() {
			System.Array.Copy(new byte[]{3, 83, 79, 77}, FValeur.Data, 4);
			FMinArguments = 1;
			FMaxArguments = 5000;
			FPriorite = 100;
		}
		public override void Execute(TParseurPile ParseurPile) {
			double valeur, somme;
			int i;
			bool invalide;
			somme = 0;
			invalide = false;
			int nombreArguments = NombreArguments;
			// Once a sentinel is met no more terms are added, but the loop still reads all
			// NombreArguments operands. For example, 1, 2, 3 gives 6, while 1, sentinel, 3 gives
			// the sentinel.
			for (i = 1; i <= nombreArguments; i++) {
				valeur = ParseurPile.OperandeDouble;
				if (!invalide && valeur == -9.999999e+06f) {
					invalide = true;
				}
				if (!invalide) {
					somme = somme + valeur;
				}
			}
			ParseurPile.OperandeDouble = invalide ? -9.999999e+06 : somme;
		}
	}
	internal class TFonctionSM2 : TFonction {
		public TFonctionSM2() {
			System.Array.Copy(new byte[]{3, 83, 77, 50}, FValeur.Data, 4);
			FMinArguments = 1;
			FMaxArguments = 5000;
			FPriorite = 100;
		}
		public override void Execute(TParseurPile ParseurPile) {
			double valeur, som;
			int i;
			bool invalide;
			som = 0;
			invalide = false;
			int nombreArguments = NombreArguments;
			for (i = 1; i <= nombreArguments; i++) {
				valeur = ParseurPile.OperandeDouble;
				if (!invalide && valeur == -9.999999e+06f) {
					invalide = true;
				}
				if (!invalide) {
					// Adds squares with the same sentinel handling as SOM, so 3 and 4 give 25.
					som = som + valeur * valeur;
				}
			}
			ParseurPile.OperandeDouble = invalide ? -9.999999e+06 : som;
		}
	}
	internal class TFonctionPRJ : TFonction {
		public TFonctionPRJ() {
			System.Array.Copy(new byte[]{3, 80, 82, 74}, FValeur.Data, 4);
			FMinArguments = 2;
			FMaxArguments = 5000;
			FPriorite = 100;
		}
		public override void Execute(TParseurPile ParseurPile) {
			int i;
			double indiceArgument;
			bool invalide;
			int indiceArgumentInt;
			// Sized to FMaxArguments, 5000, so every allowed argument fits.
			double[] arguments = new double[5000];
			invalide = false;
			// Filled from the last index down so that arguments[0] holds the first written
			// argument, the selector.
			for (i = NombreArguments; i >= 1; i--) {
				arguments[i - 1] = ParseurPile.OperandeDouble;
			}

			// Math.Round rounds halves to even, so 2.5 selects 2. The selector must lie from 1 to
			// NombreArguments - 1. For example, PRJ(2, 10, 20, 30) has four arguments and returns
			// arguments[2], which is 20, while a selector of 0 or 4 gives the sentinel.
			indiceArgument = System.Math.Round(arguments[0]);
			if (indiceArgument == -9.999999e+06f || indiceArgument < 1 || indiceArgument >= NombreArguments) {
				invalide = true;
			}
			if (invalide) {
				ParseurPile.OperandeDouble = -9.999999e+06;
			} else {
				indiceArgumentInt = (int)System.Math.Round(indiceArgument);
				ParseurPile.OperandeDouble = arguments[indiceArgumentInt];
			}
		}
	}
	internal class TFonctionIND : TFonction {
		public TFonctionIND() {
			System.Array.Copy(new byte[]{3, 73, 78, 68}, FValeur.Data, 4);
			FMinArguments = 2;
			FMaxArguments = 5000;
			FPriorite = 100;
		}
		public override void Execute(TParseurPile ParseurPile) {
			int i, nombreArguments;
			double valeurRecherchee;
			int indiceArgument;
			double[] arguments = new double[5000];
			indiceArgument = 0;
			for (i = NombreArguments; i >= 1; i--) {
				arguments[i - 1] = ParseurPile.OperandeDouble;
			}

			// The first argument is the value searched for among the others, by exact double
			// equality.
			valeurRecherchee = arguments[0];

			nombreArguments = NombreArguments;
			// Yields the 1-based position of the first match after the first argument, or 0 when
			// none matches; for example, IND(7, 3, 7, 7) gives 2.
			for (i = 2; i <= nombreArguments; i++) {
				if (arguments[i - 1] == valeurRecherchee) {
					indiceArgument = i - 1;
					break;
				}
			}
			ParseurPile.OperandeDouble = indiceArgument;
		}
	}
	internal class TFonctionSI : TFonction {
		public TFonctionSI() {
			System.Array.Copy(new byte[]{2, 83, 73}, FValeur.Data, 3);
			FMinArguments = 2;
			FMaxArguments = 3;
			FPriorite = 100;
		}
		public override void Execute(TParseurPile ParseurPile) {
			bool condition;
			// The else value defaults to the sentinel, so a two-argument SI with a false condition
			// yields the sentinel.
			double vSi, sinon = -9.999999e+06;
			// Operands are read in reverse order: the optional else value, then the then value,
			// then the boolean condition. Both values are read whatever the condition is.
			if (NombreArguments == 3) {
				sinon = ParseurPile.OperandeDouble;
			}
			vSi = ParseurPile.OperandeDouble;
			condition = ParseurPile.OperandeBooleen;
			if (condition) {
				ParseurPile.OperandeDouble = vSi;
			} else {
				ParseurPile.OperandeDouble = sinon;
			}
		}
	}
	internal class TFonctionV01 : TFonction {
		public TFonctionV01() {
			System.Array.Copy(new byte[]{3, 86, 48, 49}, FValeur.Data, 4);
			FMinArguments = 1;
			FMaxArguments = 1;
			FPriorite = 100;
		}
		public override void Execute(TParseurPile ParseurPile) {
			// Turns a boolean operand into 1 or 0 so it can be used in numeric expressions.
			bool valeur = ParseurPile.OperandeBooleen;
			if (valeur) {
				ParseurPile.OperandeDouble = 1;
			} else {
				ParseurPile.OperandeDouble = 0;
			}
		}
	}
	internal class TFonctionNBR : TFonction {
		public TFonctionNBR() {
			FPriorite = 100;
			System.Array.Copy(new byte[]{3, 78, 66, 82}, FValeur.Data, 4);
			FMinArguments = 1;
			FMaxArguments = 5000;
		}
		public override void Execute(TParseurPile ParseurPile) {
			int i, j, nombreArguments, nombreChoix;
			int nombreReponseCourante;
			double nombreReponse;
			IQuestionnaireVariable question;
			Borland.Vcl.TStringList listeCodesMulti;
			string reponseCourante;
			nombreReponse = 0;
			// listeCodesMulti is shared across every question argument, so a code counts once in
			// total. For example, Q1 answered A and B plus Q2 answered B and C gives 3.
			listeCodesMulti = new Borland.Vcl.TStringList();
			try {
				try {
					nombreArguments = NombreArguments;
					for (i = 1; i <= nombreArguments; i++) {
						question = ParseurPile.OperandeQuestion;
						// The row is chosen by the same rule as TOperateurEgaleCode: the
						// respondent's current row when allowed and in range, LigneMatrice
						// unchanged otherwise, and row 1 for non-looping questions.
						if (question.GetLoopingEnabled()) {
							if (ParseurPile.LireLigneCourante && ParseurPile.LeRepondant.GetCurrentRow(question.GetName()) <= ParseurPile.LeRepondant.GetRowCount(question.GetName())) {
								ParseurPile.LigneMatrice = ParseurPile.LeRepondant.GetCurrentRow(question.GetName());
							}
						} else {
							ParseurPile.LigneMatrice = 1;
						}
						// When code validation can be skipped, the respondent's own answers,
						// indexed from 1, are the candidates. Otherwise the question's choice
						// codes, indexed from 0, are tested one by one.
						if (question.CanSkipCodeValidation()) {
							nombreReponseCourante = ParseurPile.LeRepondant.GetAnswerCount(question.GetName(), ParseurPile.LigneMatrice);
							for (j = 1; j <= nombreReponseCourante; j++) {
								reponseCourante = ParseurPile.LeRepondant.GetAnswer(question.GetName(), ParseurPile.LigneMatrice, j);
								if (ParseurPile.LeRepondant.TestCodeIsPartOfAnswer(question.GetName(),
									 ParseurPile.LigneMatrice, reponseCourante) && listeCodesMulti.IndexOf(reponseCourante) < 0) {
									listeCodesMulti.Add(reponseCourante);
									nombreReponse = nombreReponse + 1;
								}
							}
						} else {
							nombreChoix = question.GetChoiceCount();
							for (j = 0; j <= nombreChoix - 1; j++) {
								reponseCourante = question.GetChoiceCode(j);
								if (ParseurPile.LeRepondant.TestCodeIsPartOfAnswer(question.GetName(),
									 ParseurPile.LigneMatrice, reponseCourante) && listeCodesMulti.IndexOf(reponseCourante) < 0) {
									listeCodesMulti.Add(reponseCourante);
									nombreReponse = nombreReponse + 1;
								}
							}
						}
					}
				} finally {
					// Written in a finally, so if a lookup throws, the count reached so far is
					// still put on the pile before the exception leaves.
					ParseurPile.OperandeDouble = nombreReponse;
				}
			} finally {
				// The string list is freed even when counting fails.
				listeCodesMulti.Free();
			}
		}
	}
	internal class TFonctionTRC : TFonction {
		public TFonctionTRC() {
			FPriorite = 100;
			System.Array.Copy(new byte[]{3, 84, 82, 67}, FValeur.Data, 4);
			FMinArguments = 1;
			FMaxArguments = 1;
		}
		public override void Execute(TParseurPile ParseurPile) {
			double valeur;
			try {
				valeur = ParseurPile.OperandeDouble;
				// Truncation goes toward zero through an int, so 3.9 gives 3 and -3.9 gives -3.
				// Any exception raised while reading or converting gives the sentinel instead.
				if (valeur == -9.999999e+06f) {
					valeur = -9.999999e+06;
				} else {
					int longVal = (int)System.Math.Truncate(valeur);
					valeur = longVal;
				}
			} catch {
				valeur = -9.999999e+06;
			}
			ParseurPile.OperandeDouble = valeur;
		}
	}
}
