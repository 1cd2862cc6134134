public sealed partial class SpriteSheets
{
    /// <summary>
    /// Fills every texture field this class uses at start-up: three solid colours, four corner
    /// sprites, four tile parts of 96 frames each, and four textures on TitleArt. The method has no
    /// branches or loops, so every call makes the same 395 assignments in the same order. That is 3
    /// solid textures, plus 4 + 4 × 96 + 4 = 392 loads. Calling it again reassigns every field.
    /// Work runs strictly top to bottom, so an exception from any load ends the method at that
    /// statement. Fields above that point keep their new textures, and fields below it keep
    /// whatever they held before.
    /// </summary>
    public void LoadTextures()
    {
        // The three solid textures come first and are built by CreateSolidTexture from a Color
        // alone. No key is decoded and no resource is named, so these steps do not depend on
        // ResourceStrings. Because they sit at the top, a call that fails on the very first Load,
        // the fourth assignment, has already replaced WhiteTexture, SecondTexture and
        // EmptyTexture. Moving them below the loads would change that. A load failure would then
        // leave the previous solid textures in place as well.
        WhiteTexture = TextureLoader.CreateSolidTexture(Color.White);
        // SecondTexture is filled from Color.Black, while the field above gets white and the one
        // below gets transparent. The name does not say which colour it holds, so code that needs
        // the black fill has to read this field. If this call throws, WhiteTexture already has its
        // new value, and SecondTexture and everything after it keep what they held before the
        // call.
        SecondTexture = TextureLoader.CreateSolidTexture(Color.Black);
        // EmptyTexture is the third and last solid texture, assignment 3 of 395. The next
        // statement is the first one that reads a named resource. So a missing or unreadable asset
        // can only stop the method after this point, never before the solids are in place.
        EmptyTexture = TextureLoader.CreateSolidTexture(Color.Transparent);
        // From here to the end, every statement follows one pattern. The integer key goes to
        // ResourceStrings.DecodeString, the string it returns is passed straight to
        // TextureLoader.Load with PixelFormat.RGBA, and Load's return value is stored with no
        // check in between. C# evaluates the argument before Load is invoked, so DecodeString
        // always runs first, and if it throws, Load is never called for that line. Whatever Load
        // returns lands in the field unchanged.
        Audio.Corners.Sprite1 = TextureLoader.Load(ResourceStrings.DecodeString(604586558), PixelFormat.RGBA);
        // The four corner sprites are assignments 4 to 7 and loads 1 to 4, set in numeric order. A
        // failure on Sprite2 leaves Sprite1 new and Sprite2 to Sprite4 as they were. The corners
        // then hold textures from two different calls until a later call gets past this block.
        Audio.Corners.Sprite2 = TextureLoader.Load(ResourceStrings.DecodeString(604586523), PixelFormat.RGBA);
        // Sprite3 is assignment 6 and load 3. A failure here leaves Sprite1 and Sprite2 new and
        // Sprite3 and Sprite4 old, so code drawing all four corners together would mix textures
        // from two calls.
        Audio.Corners.Sprite3 = TextureLoader.Load(ResourceStrings.DecodeString(604586612), PixelFormat.RGBA);
        // Sprite4 closes the corner block. Each corner is its own member reached through
        // Audio.Corners, and nothing here counts or loops over them. Adding a fifth corner
        // therefore means a new member there plus a new statement here, and both totals in the
        // summary, 395 and 392, would grow by one.
        Audio.Corners.Sprite4 = TextureLoader.Load(ResourceStrings.DecodeString(604586577), PixelFormat.RGBA);
        // The tile frames start with PartB, not PartA; the parts run B, A, C, D. Before each
        // store, the receiver chain Audio.TileSet.PartB is evaluated. If any link in that chain is
        // null, the statement throws and the method stops at this line just as it would on a
        // failed load. PartB Frame n is assignment 7 + n and load 4 + n, so this line, Frame1, is
        // assignment 8 and load 5.
        Audio.TileSet.PartB.Frame1 = TextureLoader.Load(ResourceStrings.DecodeString(604586930), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame2 = TextureLoader.Load(ResourceStrings.DecodeString(604586884), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame3 = TextureLoader.Load(ResourceStrings.DecodeString(604586974), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame4 = TextureLoader.Load(ResourceStrings.DecodeString(604586800), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame5 = TextureLoader.Load(ResourceStrings.DecodeString(604586762), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame6 = TextureLoader.Load(ResourceStrings.DecodeString(604586844), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame7 = TextureLoader.Load(ResourceStrings.DecodeString(604587190), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame8 = TextureLoader.Load(ResourceStrings.DecodeString(604587144), PixelFormat.RGBA);
        // Frames are separate named members, Frame1 to Frame96, not array slots, so each one is
        // written out on its own line. There is no index that could go out of range. But a frame
        // added to a part needs its own statement, and nothing in this method would notice if a
        // frame were left without one.
        Audio.TileSet.PartB.Frame9 = TextureLoader.Load(ResourceStrings.DecodeString(604587234), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame10 = TextureLoader.Load(ResourceStrings.DecodeString(604587060), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame11 = TextureLoader.Load(ResourceStrings.DecodeString(604587022), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame12 = TextureLoader.Load(ResourceStrings.DecodeString(604587104), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame13 = TextureLoader.Load(ResourceStrings.DecodeString(604587450), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame14 = TextureLoader.Load(ResourceStrings.DecodeString(604587404), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame15 = TextureLoader.Load(ResourceStrings.DecodeString(604587494), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame16 = TextureLoader.Load(ResourceStrings.DecodeString(604587320), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame17 = TextureLoader.Load(ResourceStrings.DecodeString(604587282), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame18 = TextureLoader.Load(ResourceStrings.DecodeString(604587364), PixelFormat.RGBA);
        // Within each part the frames are set on consecutive lines in frame order, 1 up to 96,
        // with no gaps or repeats in the member names. A failure therefore always splits a part
        // into a new run of low-numbered frames and an old run of high-numbered ones, never a
        // scattered set.
        Audio.TileSet.PartB.Frame19 = TextureLoader.Load(ResourceStrings.DecodeString(604587710), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame20 = TextureLoader.Load(ResourceStrings.DecodeString(604587664), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame21 = TextureLoader.Load(ResourceStrings.DecodeString(604587754), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame22 = TextureLoader.Load(ResourceStrings.DecodeString(604587580), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame23 = TextureLoader.Load(ResourceStrings.DecodeString(604587542), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame24 = TextureLoader.Load(ResourceStrings.DecodeString(604587624), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame25 = TextureLoader.Load(ResourceStrings.DecodeString(604587586), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame26 = TextureLoader.Load(ResourceStrings.DecodeString(604587924), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame27 = TextureLoader.Load(ResourceStrings.DecodeString(604588014), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame28 = TextureLoader.Load(ResourceStrings.DecodeString(604587968), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame29 = TextureLoader.Load(ResourceStrings.DecodeString(604587802), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame30 = TextureLoader.Load(ResourceStrings.DecodeString(604587884), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame31 = TextureLoader.Load(ResourceStrings.DecodeString(604587846), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame32 = TextureLoader.Load(ResourceStrings.DecodeString(604588184), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame33 = TextureLoader.Load(ResourceStrings.DecodeString(604588274), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame34 = TextureLoader.Load(ResourceStrings.DecodeString(604588228), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame35 = TextureLoader.Load(ResourceStrings.DecodeString(604588062), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame36 = TextureLoader.Load(ResourceStrings.DecodeString(604588144), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame37 = TextureLoader.Load(ResourceStrings.DecodeString(604588106), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame38 = TextureLoader.Load(ResourceStrings.DecodeString(604588444), PixelFormat.RGBA);
        // Worked case: if the load for PartB Frame39 throws, 3 + 4 + 38 = 45 assignments are
        // complete. The solids, all four corners and PartB frames 1 to 38 hold new textures. PartB
        // frames 39 to 96 (58) and the 292 later assignments (PartA, C and D at 96 each, plus 4
        // TitleArt) keep their previous values, and 45 + 58 + 292 = 395.
        Audio.TileSet.PartB.Frame39 = TextureLoader.Load(ResourceStrings.DecodeString(604588534), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame40 = TextureLoader.Load(ResourceStrings.DecodeString(604588488), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame41 = TextureLoader.Load(ResourceStrings.DecodeString(604588322), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame42 = TextureLoader.Load(ResourceStrings.DecodeString(604588404), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame43 = TextureLoader.Load(ResourceStrings.DecodeString(604588366), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame44 = TextureLoader.Load(ResourceStrings.DecodeString(604588704), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame45 = TextureLoader.Load(ResourceStrings.DecodeString(604588794), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame46 = TextureLoader.Load(ResourceStrings.DecodeString(604588748), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame47 = TextureLoader.Load(ResourceStrings.DecodeString(604588582), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame48 = TextureLoader.Load(ResourceStrings.DecodeString(604588664), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame49 = TextureLoader.Load(ResourceStrings.DecodeString(604588626), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame50 = TextureLoader.Load(ResourceStrings.DecodeString(604588964), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame51 = TextureLoader.Load(ResourceStrings.DecodeString(604589054), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame52 = TextureLoader.Load(ResourceStrings.DecodeString(604589008), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame53 = TextureLoader.Load(ResourceStrings.DecodeString(604588842), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame54 = TextureLoader.Load(ResourceStrings.DecodeString(604588924), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame55 = TextureLoader.Load(ResourceStrings.DecodeString(604588886), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame56 = TextureLoader.Load(ResourceStrings.DecodeString(604589224), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame57 = TextureLoader.Load(ResourceStrings.DecodeString(604589186), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame58 = TextureLoader.Load(ResourceStrings.DecodeString(604589268), PixelFormat.RGBA);
        // PartB Frame59 is assignment 66 and load 63. To place any tile frame in the run, add 7
        // for PartB, 103 for PartA, 199 for PartC or 295 for PartD to its frame number to get its
        // assignment number. Subtract 3 from that to get its load number.
        Audio.TileSet.PartB.Frame59 = TextureLoader.Load(ResourceStrings.DecodeString(604589102), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame60 = TextureLoader.Load(ResourceStrings.DecodeString(604589056), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame61 = TextureLoader.Load(ResourceStrings.DecodeString(604589146), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame62 = TextureLoader.Load(ResourceStrings.DecodeString(604589484), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame63 = TextureLoader.Load(ResourceStrings.DecodeString(604589446), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame64 = TextureLoader.Load(ResourceStrings.DecodeString(604589528), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame65 = TextureLoader.Load(ResourceStrings.DecodeString(604589362), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame66 = TextureLoader.Load(ResourceStrings.DecodeString(604589316), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame67 = TextureLoader.Load(ResourceStrings.DecodeString(604589406), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame68 = TextureLoader.Load(ResourceStrings.DecodeString(604589744), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame69 = TextureLoader.Load(ResourceStrings.DecodeString(604589706), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame70 = TextureLoader.Load(ResourceStrings.DecodeString(604589788), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame71 = TextureLoader.Load(ResourceStrings.DecodeString(604589622), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame72 = TextureLoader.Load(ResourceStrings.DecodeString(604589576), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame73 = TextureLoader.Load(ResourceStrings.DecodeString(604589666), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame74 = TextureLoader.Load(ResourceStrings.DecodeString(604590004), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame75 = TextureLoader.Load(ResourceStrings.DecodeString(604589966), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame76 = TextureLoader.Load(ResourceStrings.DecodeString(604590048), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame77 = TextureLoader.Load(ResourceStrings.DecodeString(604589882), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame78 = TextureLoader.Load(ResourceStrings.DecodeString(604589836), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame79 = TextureLoader.Load(ResourceStrings.DecodeString(604589926), PixelFormat.RGBA);
        // Each key is a hard-coded integer literal, and the keys do not rise by a fixed step from
        // one frame to the next. A frame's key cannot be worked out from its neighbour's. To
        // change which resource a frame uses, edit that frame's own literal and leave the others
        // alone, since the code ties key to member only by sitting on the same line.
        Audio.TileSet.PartB.Frame80 = TextureLoader.Load(ResourceStrings.DecodeString(604598456), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame81 = TextureLoader.Load(ResourceStrings.DecodeString(604598418), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame82 = TextureLoader.Load(ResourceStrings.DecodeString(604598500), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame83 = TextureLoader.Load(ResourceStrings.DecodeString(604598334), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame84 = TextureLoader.Load(ResourceStrings.DecodeString(604598288), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame85 = TextureLoader.Load(ResourceStrings.DecodeString(604598378), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame86 = TextureLoader.Load(ResourceStrings.DecodeString(604598716), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame87 = TextureLoader.Load(ResourceStrings.DecodeString(604598678), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame88 = TextureLoader.Load(ResourceStrings.DecodeString(604598760), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame89 = TextureLoader.Load(ResourceStrings.DecodeString(604598722), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame90 = TextureLoader.Load(ResourceStrings.DecodeString(604598548), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame91 = TextureLoader.Load(ResourceStrings.DecodeString(604598638), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame92 = TextureLoader.Load(ResourceStrings.DecodeString(604598592), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame93 = TextureLoader.Load(ResourceStrings.DecodeString(604598938), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame94 = TextureLoader.Load(ResourceStrings.DecodeString(604599020), PixelFormat.RGBA);
        Audio.TileSet.PartB.Frame95 = TextureLoader.Load(ResourceStrings.DecodeString(604598982), PixelFormat.RGBA);
        // PartB Frame96 is assignment 103 and load 100, the last of PartB. If a call fails
        // anywhere after this line, PartB is fully updated, while PartA, which comes next rather
        // than first, may not be.
        Audio.TileSet.PartB.Frame96 = TextureLoader.Load(ResourceStrings.DecodeString(604598808), PixelFormat.RGBA);
        // PartA starts here, after all of PartB. If this first PartA load throws, 103 assignments
        // are done and 292 keep their old values. PartB is then entirely new while PartA is
        // entirely old, and code that draws the two parts together sees textures from different
        // calls.
        Audio.TileSet.PartA.Frame1 = TextureLoader.Load(ResourceStrings.DecodeString(604598898), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame2 = TextureLoader.Load(ResourceStrings.DecodeString(604598852), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame3 = TextureLoader.Load(ResourceStrings.DecodeString(604599198), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame4 = TextureLoader.Load(ResourceStrings.DecodeString(604599280), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame5 = TextureLoader.Load(ResourceStrings.DecodeString(604599242), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame6 = TextureLoader.Load(ResourceStrings.DecodeString(604599068), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame7 = TextureLoader.Load(ResourceStrings.DecodeString(604599158), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame8 = TextureLoader.Load(ResourceStrings.DecodeString(604599112), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame9 = TextureLoader.Load(ResourceStrings.DecodeString(604599458), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame10 = TextureLoader.Load(ResourceStrings.DecodeString(604599540), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame11 = TextureLoader.Load(ResourceStrings.DecodeString(604599502), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame12 = TextureLoader.Load(ResourceStrings.DecodeString(604599328), PixelFormat.RGBA);
        // PartA Frame13 is assignment 116 and load 113. No statement in this method reads a field
        // that another statement writes; the only reads are the receiver chains. Reordering lines
        // changes which fields are new after a failure, but not the state left by a run that
        // completes.
        Audio.TileSet.PartA.Frame13 = TextureLoader.Load(ResourceStrings.DecodeString(604599418), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame14 = TextureLoader.Load(ResourceStrings.DecodeString(604599372), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame15 = TextureLoader.Load(ResourceStrings.DecodeString(604599718), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame16 = TextureLoader.Load(ResourceStrings.DecodeString(604599800), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame17 = TextureLoader.Load(ResourceStrings.DecodeString(604599762), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame18 = TextureLoader.Load(ResourceStrings.DecodeString(604599588), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame19 = TextureLoader.Load(ResourceStrings.DecodeString(604599678), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame20 = TextureLoader.Load(ResourceStrings.DecodeString(604599632), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame21 = TextureLoader.Load(ResourceStrings.DecodeString(604599978), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame22 = TextureLoader.Load(ResourceStrings.DecodeString(604600060), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame23 = TextureLoader.Load(ResourceStrings.DecodeString(604600022), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame24 = TextureLoader.Load(ResourceStrings.DecodeString(604599848), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame25 = TextureLoader.Load(ResourceStrings.DecodeString(604599810), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame26 = TextureLoader.Load(ResourceStrings.DecodeString(604599892), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame27 = TextureLoader.Load(ResourceStrings.DecodeString(604600238), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame28 = TextureLoader.Load(ResourceStrings.DecodeString(604600192), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame29 = TextureLoader.Load(ResourceStrings.DecodeString(604600282), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame30 = TextureLoader.Load(ResourceStrings.DecodeString(604600108), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame31 = TextureLoader.Load(ResourceStrings.DecodeString(604600070), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame32 = TextureLoader.Load(ResourceStrings.DecodeString(604600152), PixelFormat.RGBA);
        // Worked case: a failure at PartA Frame33 means 103 + 32 = 135 assignments are done.
        // Another 260 keep their old values: PartA frames 33 to 96 (64), all of PartC and PartD
        // (192) and the four TitleArt textures. Check: 135 + 64 + 192 + 4 = 395.
        Audio.TileSet.PartA.Frame33 = TextureLoader.Load(ResourceStrings.DecodeString(604600498), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame34 = TextureLoader.Load(ResourceStrings.DecodeString(604600452), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame35 = TextureLoader.Load(ResourceStrings.DecodeString(604600542), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame36 = TextureLoader.Load(ResourceStrings.DecodeString(604600368), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame37 = TextureLoader.Load(ResourceStrings.DecodeString(604600330), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame38 = TextureLoader.Load(ResourceStrings.DecodeString(604600412), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame39 = TextureLoader.Load(ResourceStrings.DecodeString(604600758), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame40 = TextureLoader.Load(ResourceStrings.DecodeString(604600712), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame41 = TextureLoader.Load(ResourceStrings.DecodeString(604600802), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame42 = TextureLoader.Load(ResourceStrings.DecodeString(604600628), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame43 = TextureLoader.Load(ResourceStrings.DecodeString(604600590), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame44 = TextureLoader.Load(ResourceStrings.DecodeString(604600672), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame45 = TextureLoader.Load(ResourceStrings.DecodeString(604601018), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame46 = TextureLoader.Load(ResourceStrings.DecodeString(604600972), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame47 = TextureLoader.Load(ResourceStrings.DecodeString(604601062), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame48 = TextureLoader.Load(ResourceStrings.DecodeString(604600888), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame49 = TextureLoader.Load(ResourceStrings.DecodeString(604600850), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame50 = TextureLoader.Load(ResourceStrings.DecodeString(604600932), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame51 = TextureLoader.Load(ResourceStrings.DecodeString(604601278), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame52 = TextureLoader.Load(ResourceStrings.DecodeString(604601232), PixelFormat.RGBA);
        // A second call reloads every frame from its key again. The code never compares a new
        // result with what a field already holds, so an unchanged resource still goes through
        // DecodeString and Load once more. The field is still overwritten even if the result
        // matches.
        Audio.TileSet.PartA.Frame53 = TextureLoader.Load(ResourceStrings.DecodeString(604601322), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame54 = TextureLoader.Load(ResourceStrings.DecodeString(604601148), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame55 = TextureLoader.Load(ResourceStrings.DecodeString(604601110), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame56 = TextureLoader.Load(ResourceStrings.DecodeString(604601192), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame57 = TextureLoader.Load(ResourceStrings.DecodeString(604601154), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame58 = TextureLoader.Load(ResourceStrings.DecodeString(604601492), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame59 = TextureLoader.Load(ResourceStrings.DecodeString(604601582), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame60 = TextureLoader.Load(ResourceStrings.DecodeString(604601536), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame61 = TextureLoader.Load(ResourceStrings.DecodeString(604601370), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame62 = TextureLoader.Load(ResourceStrings.DecodeString(604601452), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame63 = TextureLoader.Load(ResourceStrings.DecodeString(604601414), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame64 = TextureLoader.Load(ResourceStrings.DecodeString(604601752), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame65 = TextureLoader.Load(ResourceStrings.DecodeString(604601842), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame66 = TextureLoader.Load(ResourceStrings.DecodeString(604601796), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame67 = TextureLoader.Load(ResourceStrings.DecodeString(604601630), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame68 = TextureLoader.Load(ResourceStrings.DecodeString(604601712), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame69 = TextureLoader.Load(ResourceStrings.DecodeString(604601674), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame70 = TextureLoader.Load(ResourceStrings.DecodeString(604602012), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame71 = TextureLoader.Load(ResourceStrings.DecodeString(604602102), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame72 = TextureLoader.Load(ResourceStrings.DecodeString(604602056), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame73 = TextureLoader.Load(ResourceStrings.DecodeString(604601890), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame74 = TextureLoader.Load(ResourceStrings.DecodeString(604601972), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame75 = TextureLoader.Load(ResourceStrings.DecodeString(604601934), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame76 = TextureLoader.Load(ResourceStrings.DecodeString(604602272), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame77 = TextureLoader.Load(ResourceStrings.DecodeString(604602362), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame78 = TextureLoader.Load(ResourceStrings.DecodeString(604602316), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame79 = TextureLoader.Load(ResourceStrings.DecodeString(604602150), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame80 = TextureLoader.Load(ResourceStrings.DecodeString(604602232), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame81 = TextureLoader.Load(ResourceStrings.DecodeString(604602194), PixelFormat.RGBA);
        // Nothing in this method takes a lock or swaps in a finished set at the end; each field
        // changes as soon as its statement completes. Code on another thread that reads these
        // members while the method runs can see a part half done. Just before this line, for
        // instance, PartA frames 1 to 81 are new and 82 to 96 are still old.
        Audio.TileSet.PartA.Frame82 = TextureLoader.Load(ResourceStrings.DecodeString(604594340), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame83 = TextureLoader.Load(ResourceStrings.DecodeString(604594430), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame84 = TextureLoader.Load(ResourceStrings.DecodeString(604594384), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame85 = TextureLoader.Load(ResourceStrings.DecodeString(604594218), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame86 = TextureLoader.Load(ResourceStrings.DecodeString(604594300), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame87 = TextureLoader.Load(ResourceStrings.DecodeString(604594262), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame88 = TextureLoader.Load(ResourceStrings.DecodeString(604594600), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame89 = TextureLoader.Load(ResourceStrings.DecodeString(604594562), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame90 = TextureLoader.Load(ResourceStrings.DecodeString(604594644), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame91 = TextureLoader.Load(ResourceStrings.DecodeString(604594478), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame92 = TextureLoader.Load(ResourceStrings.DecodeString(604594432), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame93 = TextureLoader.Load(ResourceStrings.DecodeString(604594522), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame94 = TextureLoader.Load(ResourceStrings.DecodeString(604594860), PixelFormat.RGBA);
        Audio.TileSet.PartA.Frame95 = TextureLoader.Load(ResourceStrings.DecodeString(604594822), PixelFormat.RGBA);
        // PartA Frame96 is assignment 199 and load 196. Two parts are now complete, which is
        // exactly half of the 384 tile-frame loads.
        Audio.TileSet.PartA.Frame96 = TextureLoader.Load(ResourceStrings.DecodeString(604594904), PixelFormat.RGBA);
        // PartC begins here, so Frame1 is assignment 200 and load 197. Every tile part asks for
        // PixelFormat.RGBA, as do the corners and the TitleArt textures. No line in the method
        // asks for any other format, so giving one part a different format means editing all 96 of
        // its lines.
        Audio.TileSet.PartC.Frame1 = TextureLoader.Load(ResourceStrings.DecodeString(604594738), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame2 = TextureLoader.Load(ResourceStrings.DecodeString(604594692), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame3 = TextureLoader.Load(ResourceStrings.DecodeString(604594782), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame4 = TextureLoader.Load(ResourceStrings.DecodeString(604595120), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame5 = TextureLoader.Load(ResourceStrings.DecodeString(604595082), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame6 = TextureLoader.Load(ResourceStrings.DecodeString(604595164), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame7 = TextureLoader.Load(ResourceStrings.DecodeString(604594998), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame8 = TextureLoader.Load(ResourceStrings.DecodeString(604594952), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame9 = TextureLoader.Load(ResourceStrings.DecodeString(604595042), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame10 = TextureLoader.Load(ResourceStrings.DecodeString(604595380), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame11 = TextureLoader.Load(ResourceStrings.DecodeString(604595342), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame12 = TextureLoader.Load(ResourceStrings.DecodeString(604595424), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame13 = TextureLoader.Load(ResourceStrings.DecodeString(604595258), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame14 = TextureLoader.Load(ResourceStrings.DecodeString(604595212), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame15 = TextureLoader.Load(ResourceStrings.DecodeString(604595302), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame16 = TextureLoader.Load(ResourceStrings.DecodeString(604595640), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame17 = TextureLoader.Load(ResourceStrings.DecodeString(604595602), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame18 = TextureLoader.Load(ResourceStrings.DecodeString(604595684), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame19 = TextureLoader.Load(ResourceStrings.DecodeString(604595518), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame20 = TextureLoader.Load(ResourceStrings.DecodeString(604595472), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame21 = TextureLoader.Load(ResourceStrings.DecodeString(604595562), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame22 = TextureLoader.Load(ResourceStrings.DecodeString(604595900), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame23 = TextureLoader.Load(ResourceStrings.DecodeString(604595862), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame24 = TextureLoader.Load(ResourceStrings.DecodeString(604595944), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame25 = TextureLoader.Load(ResourceStrings.DecodeString(604595906), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame26 = TextureLoader.Load(ResourceStrings.DecodeString(604595732), PixelFormat.RGBA);
        // PartC Frame27 is assignment 226 and load 223. The full Audio.TileSet.PartC path is
        // written out on every line instead of being held in a local. Each statement therefore
        // reads the chain afresh and depends on it being reachable at that moment.
        Audio.TileSet.PartC.Frame27 = TextureLoader.Load(ResourceStrings.DecodeString(604595822), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame28 = TextureLoader.Load(ResourceStrings.DecodeString(604595776), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame29 = TextureLoader.Load(ResourceStrings.DecodeString(604596122), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame30 = TextureLoader.Load(ResourceStrings.DecodeString(604596204), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame31 = TextureLoader.Load(ResourceStrings.DecodeString(604596166), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame32 = TextureLoader.Load(ResourceStrings.DecodeString(604595992), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame33 = TextureLoader.Load(ResourceStrings.DecodeString(604596082), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame34 = TextureLoader.Load(ResourceStrings.DecodeString(604596036), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame35 = TextureLoader.Load(ResourceStrings.DecodeString(604596382), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame36 = TextureLoader.Load(ResourceStrings.DecodeString(604596464), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame37 = TextureLoader.Load(ResourceStrings.DecodeString(604596426), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame38 = TextureLoader.Load(ResourceStrings.DecodeString(604596252), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame39 = TextureLoader.Load(ResourceStrings.DecodeString(604596342), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame40 = TextureLoader.Load(ResourceStrings.DecodeString(604596296), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame41 = TextureLoader.Load(ResourceStrings.DecodeString(604596642), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame42 = TextureLoader.Load(ResourceStrings.DecodeString(604596724), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame43 = TextureLoader.Load(ResourceStrings.DecodeString(604596686), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame44 = TextureLoader.Load(ResourceStrings.DecodeString(604596512), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame45 = TextureLoader.Load(ResourceStrings.DecodeString(604596602), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame46 = TextureLoader.Load(ResourceStrings.DecodeString(604596556), PixelFormat.RGBA);
        // Every load line makes two calls, DecodeString and then Load. A complete run makes 392 of
        // each plus 3 CreateSolidTexture calls, one call that produces a value per assignment. The
        // method waits for each Load to return and store its result before it decodes the next
        // key, so the time a call takes is the sum of all these steps.
        Audio.TileSet.PartC.Frame47 = TextureLoader.Load(ResourceStrings.DecodeString(604596902), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame48 = TextureLoader.Load(ResourceStrings.DecodeString(604596984), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame49 = TextureLoader.Load(ResourceStrings.DecodeString(604596946), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame50 = TextureLoader.Load(ResourceStrings.DecodeString(604596772), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame51 = TextureLoader.Load(ResourceStrings.DecodeString(604596862), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame52 = TextureLoader.Load(ResourceStrings.DecodeString(604596816), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame53 = TextureLoader.Load(ResourceStrings.DecodeString(604597162), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame54 = TextureLoader.Load(ResourceStrings.DecodeString(604597244), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame55 = TextureLoader.Load(ResourceStrings.DecodeString(604597206), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame56 = TextureLoader.Load(ResourceStrings.DecodeString(604597032), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame57 = TextureLoader.Load(ResourceStrings.DecodeString(604596994), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame58 = TextureLoader.Load(ResourceStrings.DecodeString(604597076), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame59 = TextureLoader.Load(ResourceStrings.DecodeString(604597422), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame60 = TextureLoader.Load(ResourceStrings.DecodeString(604597376), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame61 = TextureLoader.Load(ResourceStrings.DecodeString(604597466), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame62 = TextureLoader.Load(ResourceStrings.DecodeString(604597292), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame63 = TextureLoader.Load(ResourceStrings.DecodeString(604597254), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame64 = TextureLoader.Load(ResourceStrings.DecodeString(604597336), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame65 = TextureLoader.Load(ResourceStrings.DecodeString(604597682), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame66 = TextureLoader.Load(ResourceStrings.DecodeString(604597636), PixelFormat.RGBA);
        // This method catches nothing. A key that DecodeString rejects, or a string that Load
        // cannot turn into a texture, surfaces only as whatever exception that method throws. The
        // exception reaches the caller unchanged, and no later statement runs.
        Audio.TileSet.PartC.Frame67 = TextureLoader.Load(ResourceStrings.DecodeString(604597726), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame68 = TextureLoader.Load(ResourceStrings.DecodeString(604597552), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame69 = TextureLoader.Load(ResourceStrings.DecodeString(604597514), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame70 = TextureLoader.Load(ResourceStrings.DecodeString(604597596), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame71 = TextureLoader.Load(ResourceStrings.DecodeString(604597942), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame72 = TextureLoader.Load(ResourceStrings.DecodeString(604597896), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame73 = TextureLoader.Load(ResourceStrings.DecodeString(604597986), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame74 = TextureLoader.Load(ResourceStrings.DecodeString(604597812), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame75 = TextureLoader.Load(ResourceStrings.DecodeString(604597774), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame76 = TextureLoader.Load(ResourceStrings.DecodeString(604597856), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame77 = TextureLoader.Load(ResourceStrings.DecodeString(604598202), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame78 = TextureLoader.Load(ResourceStrings.DecodeString(604598156), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame79 = TextureLoader.Load(ResourceStrings.DecodeString(604598246), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame80 = TextureLoader.Load(ResourceStrings.DecodeString(604598072), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame81 = TextureLoader.Load(ResourceStrings.DecodeString(604598034), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame82 = TextureLoader.Load(ResourceStrings.DecodeString(604598116), PixelFormat.RGBA);
        // Worked case: if PartC Frame83 fails, 199 + 82 = 281 assignments are done. The 114 that
        // keep their old values are PartC frames 83 to 96 (14), all of PartD (96) and the four
        // TitleArt textures, and 281 + 114 = 395.
        Audio.TileSet.PartC.Frame83 = TextureLoader.Load(ResourceStrings.DecodeString(604573886), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame84 = TextureLoader.Load(ResourceStrings.DecodeString(604573840), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame85 = TextureLoader.Load(ResourceStrings.DecodeString(604573930), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame86 = TextureLoader.Load(ResourceStrings.DecodeString(604573756), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame87 = TextureLoader.Load(ResourceStrings.DecodeString(604573718), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame88 = TextureLoader.Load(ResourceStrings.DecodeString(604573800), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame89 = TextureLoader.Load(ResourceStrings.DecodeString(604573762), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame90 = TextureLoader.Load(ResourceStrings.DecodeString(604574100), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame91 = TextureLoader.Load(ResourceStrings.DecodeString(604574190), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame92 = TextureLoader.Load(ResourceStrings.DecodeString(604574144), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame93 = TextureLoader.Load(ResourceStrings.DecodeString(604573978), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame94 = TextureLoader.Load(ResourceStrings.DecodeString(604574060), PixelFormat.RGBA);
        Audio.TileSet.PartC.Frame95 = TextureLoader.Load(ResourceStrings.DecodeString(604574022), PixelFormat.RGBA);
        // PartC Frame96 is assignment 295 and load 292, which completes three of the four tile
        // parts.
        Audio.TileSet.PartC.Frame96 = TextureLoader.Load(ResourceStrings.DecodeString(604574360), PixelFormat.RGBA);
        // PartD starts here, the last of the tile parts, with Frame1 as assignment 296 and load
        // 293. A failure on this line leaves exactly 100 assignments untouched: the 96 PartD
        // frames and the 4 TitleArt textures.
        Audio.TileSet.PartD.Frame1 = TextureLoader.Load(ResourceStrings.DecodeString(604574450), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame2 = TextureLoader.Load(ResourceStrings.DecodeString(604574404), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame3 = TextureLoader.Load(ResourceStrings.DecodeString(604574238), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame4 = TextureLoader.Load(ResourceStrings.DecodeString(604574320), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame5 = TextureLoader.Load(ResourceStrings.DecodeString(604574282), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame6 = TextureLoader.Load(ResourceStrings.DecodeString(604574620), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame7 = TextureLoader.Load(ResourceStrings.DecodeString(604574710), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame8 = TextureLoader.Load(ResourceStrings.DecodeString(604574664), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame9 = TextureLoader.Load(ResourceStrings.DecodeString(604574498), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame10 = TextureLoader.Load(ResourceStrings.DecodeString(604574580), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame11 = TextureLoader.Load(ResourceStrings.DecodeString(604574542), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame12 = TextureLoader.Load(ResourceStrings.DecodeString(604574880), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame13 = TextureLoader.Load(ResourceStrings.DecodeString(604574970), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame14 = TextureLoader.Load(ResourceStrings.DecodeString(604574924), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame15 = TextureLoader.Load(ResourceStrings.DecodeString(604574758), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame16 = TextureLoader.Load(ResourceStrings.DecodeString(604574840), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame17 = TextureLoader.Load(ResourceStrings.DecodeString(604574802), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame18 = TextureLoader.Load(ResourceStrings.DecodeString(604575140), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame19 = TextureLoader.Load(ResourceStrings.DecodeString(604575230), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame20 = TextureLoader.Load(ResourceStrings.DecodeString(604575184), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame21 = TextureLoader.Load(ResourceStrings.DecodeString(604575018), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame22 = TextureLoader.Load(ResourceStrings.DecodeString(604575100), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame23 = TextureLoader.Load(ResourceStrings.DecodeString(604575062), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame24 = TextureLoader.Load(ResourceStrings.DecodeString(604575400), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame25 = TextureLoader.Load(ResourceStrings.DecodeString(604575362), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame26 = TextureLoader.Load(ResourceStrings.DecodeString(604575444), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame27 = TextureLoader.Load(ResourceStrings.DecodeString(604575278), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame28 = TextureLoader.Load(ResourceStrings.DecodeString(604575232), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame29 = TextureLoader.Load(ResourceStrings.DecodeString(604575322), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame30 = TextureLoader.Load(ResourceStrings.DecodeString(604575660), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame31 = TextureLoader.Load(ResourceStrings.DecodeString(604575622), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame32 = TextureLoader.Load(ResourceStrings.DecodeString(604575704), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame33 = TextureLoader.Load(ResourceStrings.DecodeString(604575538), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame34 = TextureLoader.Load(ResourceStrings.DecodeString(604575492), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame35 = TextureLoader.Load(ResourceStrings.DecodeString(604575582), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame36 = TextureLoader.Load(ResourceStrings.DecodeString(604575920), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame37 = TextureLoader.Load(ResourceStrings.DecodeString(604575882), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame38 = TextureLoader.Load(ResourceStrings.DecodeString(604575964), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame39 = TextureLoader.Load(ResourceStrings.DecodeString(604575798), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame40 = TextureLoader.Load(ResourceStrings.DecodeString(604575752), PixelFormat.RGBA);
        // Worked case: a failure at PartD Frame41 means 295 + 40 = 335 assignments are done. PartD
        // frames 41 to 96 (56) and the four TitleArt textures, 60 in all, keep what they held, and
        // 335 + 60 = 395.
        Audio.TileSet.PartD.Frame41 = TextureLoader.Load(ResourceStrings.DecodeString(604575842), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame42 = TextureLoader.Load(ResourceStrings.DecodeString(604576180), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame43 = TextureLoader.Load(ResourceStrings.DecodeString(604576142), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame44 = TextureLoader.Load(ResourceStrings.DecodeString(604576224), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame45 = TextureLoader.Load(ResourceStrings.DecodeString(604576058), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame46 = TextureLoader.Load(ResourceStrings.DecodeString(604576012), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame47 = TextureLoader.Load(ResourceStrings.DecodeString(604576102), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame48 = TextureLoader.Load(ResourceStrings.DecodeString(604576440), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame49 = TextureLoader.Load(ResourceStrings.DecodeString(604576402), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame50 = TextureLoader.Load(ResourceStrings.DecodeString(604576484), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame51 = TextureLoader.Load(ResourceStrings.DecodeString(604576318), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame52 = TextureLoader.Load(ResourceStrings.DecodeString(604576272), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame53 = TextureLoader.Load(ResourceStrings.DecodeString(604576362), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame54 = TextureLoader.Load(ResourceStrings.DecodeString(604576700), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame55 = TextureLoader.Load(ResourceStrings.DecodeString(604576662), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame56 = TextureLoader.Load(ResourceStrings.DecodeString(604576744), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame57 = TextureLoader.Load(ResourceStrings.DecodeString(604576706), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame58 = TextureLoader.Load(ResourceStrings.DecodeString(604576532), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame59 = TextureLoader.Load(ResourceStrings.DecodeString(604576622), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame60 = TextureLoader.Load(ResourceStrings.DecodeString(604576576), PixelFormat.RGBA);
        // PartD Frame61 is assignment 356 and load 353, and 39 more assignments follow it before
        // the method can return.
        Audio.TileSet.PartD.Frame61 = TextureLoader.Load(ResourceStrings.DecodeString(604576922), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame62 = TextureLoader.Load(ResourceStrings.DecodeString(604577004), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame63 = TextureLoader.Load(ResourceStrings.DecodeString(604576966), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame64 = TextureLoader.Load(ResourceStrings.DecodeString(604576792), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame65 = TextureLoader.Load(ResourceStrings.DecodeString(604576882), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame66 = TextureLoader.Load(ResourceStrings.DecodeString(604576836), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame67 = TextureLoader.Load(ResourceStrings.DecodeString(604577182), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame68 = TextureLoader.Load(ResourceStrings.DecodeString(604577264), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame69 = TextureLoader.Load(ResourceStrings.DecodeString(604577226), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame70 = TextureLoader.Load(ResourceStrings.DecodeString(604577052), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame71 = TextureLoader.Load(ResourceStrings.DecodeString(604577142), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame72 = TextureLoader.Load(ResourceStrings.DecodeString(604577096), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame73 = TextureLoader.Load(ResourceStrings.DecodeString(604577442), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame74 = TextureLoader.Load(ResourceStrings.DecodeString(604577524), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame75 = TextureLoader.Load(ResourceStrings.DecodeString(604577486), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame76 = TextureLoader.Load(ResourceStrings.DecodeString(604577312), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame77 = TextureLoader.Load(ResourceStrings.DecodeString(604577402), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame78 = TextureLoader.Load(ResourceStrings.DecodeString(604577356), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame79 = TextureLoader.Load(ResourceStrings.DecodeString(604577702), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame80 = TextureLoader.Load(ResourceStrings.DecodeString(604577784), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame81 = TextureLoader.Load(ResourceStrings.DecodeString(604577746), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame82 = TextureLoader.Load(ResourceStrings.DecodeString(604577572), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame83 = TextureLoader.Load(ResourceStrings.DecodeString(604577662), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame84 = TextureLoader.Load(ResourceStrings.DecodeString(604577616), PixelFormat.RGBA);
        // PartD Frame85 is assignment 380 and load 377. As on every line, the decoded string is
        // used only as Load's first argument and is never kept. The key literal on this line is
        // the only record in this class of which resource a frame came from.
        Audio.TileSet.PartD.Frame85 = TextureLoader.Load(ResourceStrings.DecodeString(604569770), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame86 = TextureLoader.Load(ResourceStrings.DecodeString(604569852), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame87 = TextureLoader.Load(ResourceStrings.DecodeString(604569814), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame88 = TextureLoader.Load(ResourceStrings.DecodeString(604569640), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame89 = TextureLoader.Load(ResourceStrings.DecodeString(604569602), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame90 = TextureLoader.Load(ResourceStrings.DecodeString(604569684), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame91 = TextureLoader.Load(ResourceStrings.DecodeString(604570030), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame92 = TextureLoader.Load(ResourceStrings.DecodeString(604569984), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame93 = TextureLoader.Load(ResourceStrings.DecodeString(604570074), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame94 = TextureLoader.Load(ResourceStrings.DecodeString(604569900), PixelFormat.RGBA);
        Audio.TileSet.PartD.Frame95 = TextureLoader.Load(ResourceStrings.DecodeString(604569862), PixelFormat.RGBA);
        // PartD Frame96 is assignment 391 and load 388, the last tile frame. Once the method gets
        // past this line, all 384 tile frames, the 4 corners and the 3 solids are new. Only the
        // TitleArt block below can still fail.
        Audio.TileSet.PartD.Frame96 = TextureLoader.Load(ResourceStrings.DecodeString(604569944), PixelFormat.RGBA);
        // The four TitleArt textures are loaded last. A failure anywhere above therefore leaves all
        // four unassigned by this call. They use the same key-to-string-to-load path and the same
        // RGBA format as the tiles.
        TitleArt.dfh = TextureLoader.Load(ResourceStrings.DecodeString(604570290), PixelFormat.RGBA);
        // TitleArt.dfi is assignment 393 and load 390. A failure here leaves dfh new and dfi, dfj
        // and dfk as they were before the call.
        TitleArt.dfi = TextureLoader.Load(ResourceStrings.DecodeString(604570254), PixelFormat.RGBA);
        // TitleArt.dfj is assignment 394 and load 391. These members are reached through TitleArt
        // directly rather than through Audio, so only TitleArt has to be reachable for this block.
        // The Audio chains used above play no part here.
        TitleArt.dfj = TextureLoader.Load(ResourceStrings.DecodeString(604570347), PixelFormat.RGBA);
        // TitleArt.dfk is the final statement, assignment 395 and load 392. The method returns
        // nothing and reports no per-texture result, so callers learn of a failed step only
        // through the exception it throws. A normal return means every statement ran and stored
        // whatever its call returned.
        TitleArt.dfk = TextureLoader.Load(ResourceStrings.DecodeString(604570318), PixelFormat.RGBA);
    }
}
