/*
 * Checks GraphViewer's graph data, which enumerates points from Start to End at Interval and
 * reports the y range as YStart and YEnd. It also checks the DDE parsers: which four-letter
 * element code gives which parser, and how Initialise sets Category, Title and AllVariables from a
 * split command line. Last come the ways a parser picks a result group or a title from a
 * ResultsDTO.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using GraphViewer.DDE.Pasers;
using GraphViewer.Graph.Results;
using ResultReader.DTO;
using Xunit;

namespace ScientificComputing.Tests
{
    // The function graphs and the DDE parsers need only WindowsBase, so they run under Mono.
    public class NewGraphViewerTests
    {
        /// <summary>
        /// Rounds to 9 decimals so that exact array comparison ignores floating noise, as in 1 +
        /// 2e^0.5.
        /// </summary>
        private static double[] Ys(System.Collections.Generic.IEnumerable<Point> points) => points.Select(p => Math.Round(p.Y, 9)).ToArray();

        [Fact]
        public void LinearGraph_InterpolatesBetweenPoints_AndExtendsEndSegmentsOutside()
        {
            var data = new LinearGraphData { Start = -1, End = 4, Interval = 1 };
            data.AddPoints(new[] { new Point(0, 0), new Point(1, 2), new Point(3, 0) });

            // Six steps from -1 to 4. x = -1 extends the first segment (slope 2) to -2, x = 2 lies
            // midway on (1,2)-(3,0) giving 1, and x = 4 extends the last segment (slope -1) to -1.
            // YStart and YEnd are the lowest and highest of these, -2 and 2.
            Assert.Equal(new double[] { -2, 0, 2, 1, 0, -1 }, Ys(data));
            Assert.Equal(new double[] { -1, 0, 1, 2, 3, 4 }, data.Select(p => p.X).ToArray());
            Assert.Equal(-2, data.YStart);
            Assert.Equal(2, data.YEnd);
        }

        [Fact]
        public void ExponentialGraph_IsConstantPlusAmplitudeTimesExp()
        {
            var data = new ExponentialGraphData { AdditiveConstant = 1, Amplitude = 2, GrowthConstant = 0.5, Start = 0, End = 2, Interval = 1 };

            // y = 1 + 2e^(0.5x) at x = 0, 1 and 2; the range runs from 3 at Start to 1 + 2e at
            // End.
            Assert.Equal(new[] { 3, Math.Round(1 + 2 * Math.Exp(0.5), 9), Math.Round(1 + 2 * Math.E, 9) }, Ys(data));
            Assert.Equal(3, data.YStart);
            Assert.Equal(1 + 2 * Math.E, data.YEnd, 9);
        }

        [Fact]
        public void DampedSine_Values_AndRangeFromTheEnvelopeAtStart()
        {
            var data = new DampedSineGraphData { AdditiveConstant = 1, Applitude = 2, DecayConstant = -1, Start = 0, End = 4 };
            data.Frequency = 0.25;

            // At frequency 0.25, x = 1 is a quarter cycle with sine 1, giving 1 + 2e^-1, and x = 2
            // is a half cycle with sine 0, leaving 1. The range is the constant ± the amplitude at
            // Start, where e^0 = 1: -1 to 3.
            Assert.Equal(1 + 2 / Math.E, data.getY(1), 9);
            Assert.Equal(1, data.getY(2), 9);
            Assert.Equal(-1, data.YStart, 9);
            Assert.Equal(3, data.YEnd, 9);
            Assert.True(data.Count() > 1 && data.All(p => p.Y >= data.YStart && p.Y <= data.YEnd));
        }

        [Fact]
        public void LineGraph_SpacesValuesByInterval()
        {
            var data = new LineGraphData { Start = 10, Interval = 0.5, YValues = new System.Collections.Generic.List<double> { 3, 1, 2 } };

            // The values sit Interval apart from Start (10, 10.5, 11); the y range is their
            // minimum 1 and maximum 3.
            Assert.Equal(new[] { new Point(10, 3), new Point(10.5, 1), new Point(11, 2) }, data.Cast<Point>().ToArray());
            Assert.Equal(1, data.YStart);
            Assert.Equal(3, data.YEnd);
        }

        [Fact]
        public void SimpleGraph_EndIsLastPointUnlessSet_AndReplaceResets()
        {
            var data = new SimpleGraphData();
            // With no points and no End set it reports double.MinValue; after points are added,
            // the x of the last point, 2.
            Assert.Equal(double.MinValue, data.End);
            data.AddPoints(new[] { new Point(0, 5), new Point(2, -1) });
            Assert.Equal(2, data.End);
            Assert.Equal(-1, data.YStart);

            NotifyCollectionChangedAction? raised = null;
            data.CollectionChanged += (s, e) => raised = e.Action;
            // ReplacePoints ends with a Reset notification and leaves only the new points.
            data.ReplacePoints(new[] { new Point(1, 7) });
            Assert.Equal(NotifyCollectionChangedAction.Reset, raised);
            Assert.Equal(new[] { new Point(1, 7) }, data.ToArray());

            // A set End wins over the x of the last point.
            data.End = 9;
            Assert.Equal(9, data.End);
        }

        [Fact]
        public void SimpleGraph_YRangeIsZeroWhileThereAreNoPoints()
        {
            var data = new SimpleGraphData();
            Assert.Equal(0, data.YStart);
            Assert.Equal(0, data.YEnd);
            data.AddPoints(new[] { new Point(0, 5) });
            // Replacing with no points brings the range back to 0, not to the old 5.
            data.ReplacePoints(new Point[0]);
            Assert.Equal(0, data.YStart);
            Assert.Equal(0, data.YEnd);
        }

        [Fact]
        public void ParserFactory_MapsElementCodes_CaseSensitively()
        {
            Assert.IsType<PipeParser>(ParserFactory.GetParser("PIPE"));
            Assert.IsType<SwitchParser>(ParserFactory.GetParser("SWCH"));
            Assert.IsType<PumpParser>(ParserFactory.GetParser("PUMP"));
            Assert.IsType<InertialPumpParser>(ParserFactory.GetParser("IPMP"));
            Assert.IsType<TurboPumpParser>(ParserFactory.GetParser("TPMP"));
            Assert.IsType<ValveParser>(ParserFactory.GetParser("VALV"));
            Assert.IsType<TwoNodeCaissonParser>(ParserFactory.GetParser("CAPI"));
            Assert.IsType<PressureLossParser>(ParserFactory.GetParser("GPLC"));
            Assert.IsType<LiquidSurgeParser>(ParserFactory.GetParser("LSRV"));
            // Lower case and unknown codes give null instead of throwing.
            Assert.Null(ParserFactory.GetParser("pump"));
            Assert.Null(ParserFactory.GetParser("NODE"));
        }

        [Fact]
        public void ElementCommand_GivesCategoryAndTitle_XmlAndAllVariables()
        {
            var parser = ParserFactory.GetParser("PUMP");
            // The tokens are code, element name and variable number; the name gives the category.
            // The second argument of Initialise chooses the title: 'pump proportional speed' for
            // true, 'setting' for false.
            parser.Initialise("PUMP P7 5".Split(' '), true);
            Assert.Equal("of pump P7", parser.Category);
            Assert.Equal("pump proportional speed", parser.Title);
            parser.Initialise("PUMP P7 5".Split(' '), false);
            Assert.Equal("setting", parser.Title);
            Assert.False(parser.AllVariables);
            // Variable 523 sets AllVariables, where 5 did not.
            parser.Initialise("PUMP P7 523".Split(' '), false);
            Assert.True(parser.AllVariables);
        }

        [Fact]
        public void PipeCommand_GivesCategoryAndTitle_AndRejectsBadValue()
        {
            var parser = ParserFactory.GetParser("PIPE");
            // The pipe number is the third token, so the category is 'of PIPE 12'; variable 2
            // gives the title 'flowrate'.
            parser.Initialise("PIPE t 12 2 0.5".Split(' '), false);
            Assert.Equal("of PIPE 12", parser.Category);
            Assert.Equal("flowrate", parser.Title);
            parser.Initialise("PIPE x 12 526 1.5".Split(' '), false);
            Assert.True(parser.AllVariables);
            // A fifth token that is not a number makes Initialise throw FormatException.
            Assert.Throws<FormatException>(() => parser.Initialise("PIPE t 12 1 half".Split(' '), false));
        }

        // MainWindow's DDE loop asks each loaded file in turn and goes on to the next while the parser gives null.
        // (A title can't be constructed on Mono, so the file that has the pipe isn't built here.)
        [Fact]
        public void PipeCommand_GivesNullForAFileWithoutThePipe_SoTheNextFileIsAsked()
        {
            // This file holds only pipe 11, in its result group and in one movie ROI, so neither
            // form of the pipe 12 command finds anything.
            var other = new ResultsDTO
            {
                RoisCollection = new ObservableCollection<RoisDTO> { new RoisDTO { Title = "Z01 Results of PIPE 11" } },
                MovieRoisCollection = new ObservableCollection<MovieRoisDTO> { new MovieRoisDTO { PipeNumber = "11" }, new MovieRoisDTO() }, // an XML file's: no pipe number
            };
            var parser = ParserFactory.GetParser("PIPE");
            parser.Initialise("PIPE t 12 1 0.5".Split(' '), false);
            Assert.Null(parser.GetGraphTitle(other));
            parser.Initialise("PIPE x 12 1 0".Split(' '), true);
            Assert.Null(parser.GetGraphTitle(other));
        }

        [Fact]
        public void GetRois_NeedsExactlyOneResultGroupEndingWithTheCategory()
        {
            var dto = new ResultsDTO { RoisCollection = new ObservableCollection<RoisDTO>
            {
                new RoisDTO { Title = "Z01 Results of pump P7" },
                new RoisDTO { Title = "Z02 Results of valve V1" },
            } };
            var parser = ParserFactory.GetParser("PUMP");
            parser.Initialise("PUMP P7 1".Split(' '), false);
            // The category 'of pump P7' matches the end of only the first title.
            Assert.Equal("Z01 Results of pump P7", parser.GetRois(dto).Title);

            dto.RoisCollection.Add(new RoisDTO { Title = "Z03 more OF PUMP P7" });
            // The added title ends with the same words in another case, so the match ignores case;
            // two matching groups give null rather than either one.
            Assert.Null(parser.GetRois(dto));
        }
    }
}
